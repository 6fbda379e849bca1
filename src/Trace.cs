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
            // A negative value is read as its 64-bit two's complement, e.g. -1 → "ffffffffffffffff".
            while (i != 0)
            {
                ret = hexdec.Substring((int)(i & 15), 1) + ret;
                i = (long)((ulong)i >> 4);
            }
            return ret;
        }
    }
}
