namespace CodeParser.Tokens
{
    public static class StringUtils
    {
        /// <summary>
        /// Compares keyword to source starting at index; the caller must ensure index plus keyword
        /// length stays within source, or indexing throws.
        /// </summary>
        public static bool Matches(this string source, int index, string keyword)
        {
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
