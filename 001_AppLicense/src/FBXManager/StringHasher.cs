/*
 * Hashes a string to an unsigned 32-bit value by folding each UTF-16 char into a running value; a
 * null string returns the starting value unchanged.
 */
namespace CommonFiles
{
    public static class StringHasher
    {
        /// <summary>
        /// The C# compiler's string-switch hash: 32-bit FNV-1a over the chars.
        /// </summary>
        public static uint ComputeStringHash(string s)
        {
            uint hash = 2166136261;
            if (s != null)
            {
                foreach (char c in s)
                {
                    // XOR the char in, then multiply by the prime; uint arithmetic wraps modulo
                    // 2^32 unless the build turns on checked arithmetic.
                    hash = (c ^ hash) * 16777619;
                }
            }
            return hash;
        }
    }

    public partial class ProductInfocs
    {
        private static void testobfus(object instance)
        {
        }
    }

    public partial class ErrorClass
    {
        private static void testobfus(object instance)
        {
        }
    }

    public partial class productNameForReg
    {
        private static void testobfus(object instance)
        {
        }
    }
}
