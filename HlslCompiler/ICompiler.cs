/*
 * Contract for every Direct3D backend. Compiler09 and Compiler10 return null to mean the code
 * compiled.
 */
using System.Collections.Generic;

namespace HlslCompiler
{
    public interface ICompiler
    {
        List<Feedback> Compile(string code, CompilerSettings settings);
    }
}
