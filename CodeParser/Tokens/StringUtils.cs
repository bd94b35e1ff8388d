namespace CodeParser.Tokens
{
    public static class StringUtils
    {
        /// <summary>
        /// Compares keyword to source starting at index; a keyword that runs past the end of the
        /// source does not match.
        /// </summary>
        public static bool Matches(this string source, int index, string keyword)
        {
            if (index + keyword.Length > source.Length)
                return false;
            var result = true;
            for (int j = 0; j < keyword.Length; j++)
            {
                if (source[index + j] != keyword[j])
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
    }
}
