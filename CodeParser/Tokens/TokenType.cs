namespace CodeParser.Tokens
{
    /// <summary>
    /// The TokenType enum repersents all the token types supported by
    /// the CodeParser namespace. The comments show examples of what types of
    /// code each type differs represent.
    /// </summary>
    public enum TokenType
    {
        /// <summary>
        /// Identifier tokens are any type of variable, function, or other
        /// name based token.
        /// </summary>
        Identifier,  // thisIdentifier

        /// <summary>
        /// Tokens repersenting scalar components in HLSL.
        /// </summary>
        HlslScalarComponent,  // .x .r .0 etc

        /// <summary>
        /// Tokens repersenting entractable component in HLSL.
        /// </summary>
        HlslExtractableComponent,  // [ ]  

        #region General Purpose Language Keywords

        /// <summary>
        /// Repersents various 'keywords' that control thje flow of code.
        /// </summary>
        Statement,  // if  else  switch
        /// <summary>
        /// Primitive types in code.
        /// </summary>
        PrimitiveType,  // uint
        /// <summary>
        /// Structure/class modifier tokens.
        /// </summary>
        Modifier,  // static  class  const
        /// <summary>
        /// Arithmetic operator and other operator tokens.
        /// </summary>
        Operator,  // = > <
        /// <summary>
        /// Looping tokens.
        /// </summary>
        Loop,  // for  while   do
        /// <summary>
        /// Tokens used for explicit jumps in code.
        /// </summary>
        Jump,  // return  break  continue  goto
        /// <summary>
        /// Folders/using/include/import etc
        /// </summary>
        FolderDefine,
        /// <summary>
        /// Tokens used to explicitly cast one primitive type ot another.
        /// </summary>
        Cast, // (float)var.
        /// <summary>
        /// Literal string values.
        /// </summary>
        LiteralString,  // "string value"
        /// <summary>
        /// Literal bool values.
        /// </summary>
        LiteralBool,  // true  false
        /// <summary>
        /// Floating point token parser.
        /// </summary>
        LiteralFloat,   // 1.0f
        /// <summary>
        /// Integer token parser.
        /// </summary>
        LiteralInt,  // 1024
        /// <summary>
        /// C# == null or undef tokens.
        /// </summary>
        LiteralNull,

        #endregion

        /// <summary>
        /// A precompiler directive token. A precompiler directive begins with a '#'
        /// and continues until the end of the token (i.e. a whole word).
        /// </summary>
        PrecompilerDirective,

        #region High Level Shader Language Keywords

        /// <summary>
        /// Tokens defining intrinsics such a square root, cosine, etc.
        /// </summary>
        Intrinsic,  // This can return a result or will directly change the parameters.
        /// <summary>
        /// Tokens defining input modifiers in HLSL effects.
        /// </summary>
        InputModifier,  // in  out  inout  uniform
        /// <summary>
        /// Tokens defining interpolator modifiers in HLSL vertex and
        /// pixel shader functions.
        /// </summary>
        InterpolatorModifier,  // linear  centroid  nointerpolation  noperspective  sample
        /// <summary>
        /// Tokens defining label literals in HLSL.
        /// </summary>
        LabelLiteral,  // case  default
        /// <summary>
        /// Tokens defining type modifiers in HLSL.
        /// </summary>
        TypeModifier,  // snorm  unorm  column_major
        /// <summary>
        /// Tokens defining variable modifiers in HLSL.
        /// </summary>
        VariableModifier,  // centroid  const  extern  globalshared  in  inline  inout  nointerpolation  out  precise row_major  shared  static  uniform  volatile
        /// <summary>
        /// Tokens defining sampler modifiers in HLSL.
        /// </summary>
        SamplerToken,  // sampler_state  texture  sampler2D  sampler3D  samplerCUBE

        #endregion

        /// <summary>
        /// Opening round bracket/parenthesis token.
        /// </summary>
        RoundOpen,  // (
         /// <summary>
        /// Closing round bracket/parenthesis token.
        /// </summary>
        RoundClose,  // )
        /// <summary>
        /// Opening square bracket token.
        /// </summary>
        SquareOpen,  // [
        /// <summary>
        /// Closing square bracket token.
        /// </summary>
        SquareClose,  // ]
        /// <summary>
        /// Opening curly bracket token.
        /// </summary>
        CurlyOpen,  // {
        /// <summary>
        /// Closing curly bracket token.
        /// </summary>
        CurlyClose,  // }

        /// <summary>
        /// Argument separator token.
        /// </summary>
        Comma,  // ,
        /// <summary>
        /// Line terminators. Multiple line terminators are permitted.
        /// </summary>
        SemiColon,  // ;
        /// <summary>
        /// A colon token.
        /// </summary>
        Colon,  // :
        /// <summary>
        /// Question mark token.
        /// </summary>
        QuestionMark,  // ?
        /// <summary>
        /// Member access token.
        /// </summary>
        Point,  // .
        /// <summary>
        /// Block comment token.
        /// </summary>
        CommentBlock,  // /* comment */
        /// <summary>
        /// Line comment token.
        /// </summary>
        CommentLine,  // // comment
        /// <summary>
        /// An unsupported token which was not matched by a token parser.
        /// </summary>
        Unsupported  // unknown characters
    }
}
