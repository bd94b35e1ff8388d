/*
 * Copies a contiguous run of elements into a new array; the one-argument overload copies from
 * index through the last element.
 */
namespace CodeParser
{
    public static class ArrayExtensions
    {
        public static T[] SubSet<T>(this T[] source, int index, int length)
        {
            T[] subSet = new T[length];

            for (int i = 0; i < length; i++)
            {
                subSet[i] = source[i + index];
            }

            return subSet;
        }

        public static T[] SubSet<T>(this T[] source, int index)
        {
            return source.SubSet(index, source.Length - index);
        }
    }
}
