using System;
using System.IO;
using CodeParser;
using HlslCompiler;

namespace EffectContext
{
    /// <summary>
    /// Does with an effect file what the editor does with it: prints the hierarchy at an offset,
    /// which the status bar and Tools > Show context are made from, then compiles the file with
    /// its own compiler settings tag, as Build > Compile does.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: EffectContext file.fx offset");
                return 2;
            }

            string source = File.ReadAllText(args[0]);
            var tree = new Parser().Parse(source).TreeRoot;
            Console.WriteLine("Context: {0}", string.Join(".", tree.FindExpressionAt(int.Parse(args[1])).GetHierarchy()));

            var messages = Compiler.Compile(source);
            if (messages == null || messages.Count == 0)
            {
                Console.WriteLine("Compile succeeded");
                return 0;
            }

            foreach (var message in messages)
            {
                Console.WriteLine("{0}: {1}", message.Position, message.Message);
            }

            return 1;
        }
    }
}
