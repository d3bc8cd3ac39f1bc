using System; 

namespace Maestro
{
    public static class Utility
    {
        /// <summary>
        /// Compares two strings using InvariantCultureIgnoreCase comparison.
        /// </summary>
        /// <param name="string1">First string being compared.</param>
        /// <param name="string2">Second string being compared.</param>
        /// <returns>True if the strings are equal or both null.</returns>
        public static bool EqualInvariantCultureIgnoreCase(this String string1, String string2)
        {
            // String.Compare orders null before any string and treats two nulls as equal, so a
            // single null returns false.
            return (String.Compare(string1, string2, System.StringComparison.InvariantCultureIgnoreCase) == 0);
        }
    }
}
