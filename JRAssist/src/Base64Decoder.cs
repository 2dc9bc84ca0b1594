// Stand-in, not a decoder: ShowAbout's Base64 string is the code's own hidden text and stays
// hidden, so nothing is decoded here; GetDecoded hands back the input unchanged.
using System;
using System.Text;

namespace JRAssist
{
    /// <summary>
    /// Stand-in for a Base64 decoder that returns its input undecoded.
    /// </summary>
    internal class Base64Decoder
    {
        private Char[] chars;

        internal Base64Decoder(Char[] chars)
        {
            this.chars = chars;
        }

        /// <summary>
        /// The input characters as UTF-8 bytes, not decoded.
        /// </summary>
        internal Byte[] GetDecoded()
        {
            return Encoding.UTF8.GetBytes(chars);
        }
    }
}
