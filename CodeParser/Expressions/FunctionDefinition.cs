using CodeParser.Tokens;

namespace CodeParser.Expressions
{
	/// <summary>
	/// The FunctionDefinition Expression is used for parsin function definitions
	/// in code. This class represents the return type, identifier, argument list
	/// and code block for a given function.
	/// </summary>
    public class FunctionDefinition : Expression
    {
		/// <summary>
		/// Gets the return type token for the function.
		/// </summary>
		/// <see cref="TokenType.PrimitiveType"/>
		public Token ReturnType { get; internal set; }
		/// <summary>
		/// Gets the identiifer token for the function name.
		/// </summary>
		/// <see cref="TokenType.Identifier"/>
		public Token Identifier { get; internal set; }
		/// <summary>
		/// Gets the expression containing function arguments.
		/// </summary>
		/// <see cref="Expressions.ArgumentList"/>
		public Expression ArgumentList { get; internal set; }
		/// <summary>
		/// Gets the code block expression containing the function's code.
		/// </summary>
		/// <see cref="Expressions.CodeBlock"/>
		public Expression CodeBlock { get; internal set; }
    }
}
