using System;

namespace Ninuki
{
    class Trace
    {
        const string hexdec = "0123456789abcdef";
        public static void WriteLine(string str)
        {
            Console.WriteLine(str);
        }
        /// <summary>
        /// Gives lowercase hex with no leading zeros, e.g. 255 → "ff"; 0 gives "".
        /// </summary>
        public static string Hex(long i)
        {
            string ret = "";
            // Negative input makes i % 16 negative, and Substring then throws.
            while (i != 0)
            {
                ret = hexdec.Substring((int)(i % 16), 1) + ret;
                i /= 16;
            }
            return ret;
        }
    }
}
