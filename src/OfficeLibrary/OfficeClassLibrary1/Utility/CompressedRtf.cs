using System;
using System.Text;

namespace OfficeClassLibrary1
{
    internal static class CompressedRtf
    {
        // PR_RTF_COMPRESSED (0x1009) is binary: RTF text goes in its uncompressed form, after a header
        // of the two sizes, the type "MELA" and a CRC of zero.
        public static byte[] FromRtf(string rtfBody)
        {
            byte[] rtf = Encoding.ASCII.GetBytes(rtfBody);
            byte[] value = new byte[16 + rtf.Length];
            // For the 9-byte "{\rtf1 A}", the header holds 21 and 9. Non-ASCII characters become
            // '?'.
            BitConverter.GetBytes(12 + rtf.Length).CopyTo(value, 0);
            BitConverter.GetBytes(rtf.Length).CopyTo(value, 4);
            Encoding.ASCII.GetBytes("MELA").CopyTo(value, 8);
            rtf.CopyTo(value, 16);
            return value;
        }
    }
}
