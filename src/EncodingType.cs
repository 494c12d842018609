/*
 * Picks an encoding for a text file from all of its bytes: first a known byte-order mark, then a
 * strict UTF-8 trial decode, and code page 936 as the fallback.
 */
using System.IO;
using System.Text;

namespace FileEncoding
{
    /// <summary>
    /// 判断文本文件的编码
    /// </summary>
    public class EncodingType
    {
        /// <summary>
        /// 有 BOM 按 BOM；是有效的 UTF-8 为 UTF-8；否则为 GBK（开票软件导出的 TXT 编码）
        /// </summary>
        public static Encoding GetType(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            // UTF32 (FF FE 00 00) must be checked before Unicode (FF FE), because Unicode's mark
            // is a prefix of UTF32's.
            foreach (Encoding bomEncoding in new Encoding[] { Encoding.UTF8, Encoding.UTF32, Encoding.Unicode, Encoding.BigEndianUnicode })
            {
                byte[] bom = bomEncoding.GetPreamble();
                // The length check stops StartsWith from reading past the end of a file shorter
                // than the mark. An empty file is valid UTF-8 and returns UTF8.
                if (data.Length >= bom.Length && StartsWith(data, bom)) return bomEncoding;
            }
            try
            {
                // A decoder created with throwOnInvalidBytes true throws on the first invalid
                // sequence; the decoded text is discarded. Plain ASCII passes this test.
                new UTF8Encoding(false, true).GetString(data);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(936);
            }
        }

        private static bool StartsWith(byte[] data, byte[] prefix)
        {
            for (int i = 0; i < prefix.Length; i++)
            {
                if (data[i] != prefix[i]) return false;
            }
            return true;
        }
    }
}
