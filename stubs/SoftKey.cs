// 替身(stand-in)：USB 加密锁的 SDK（SoftKey）。加密锁是硬件设备，此处不可得。
// FindPort 总是回答“未找到加密锁”（非 0），其他成员都返回错误码；它从不给出授权。
namespace EleInvoicePrint
{
    public class SoftKey
    {
        private const int ErrNoKey = -1;

        public int FindPort(int start, ref string outPath)
        {
            outPath = string.Empty;
            return ErrNoKey;
        }

        public int GetID(ref int id1, ref int id2, string path)
        {
            return ErrNoKey;
        }

        public int GetProduceDate(ref string outDate, string path)
        {
            return ErrNoKey;
        }

        public int ReadString(ref string outString, short address, string hKey, string lKey, string path)
        {
            return ErrNoKey;
        }

        public int WriteString(string inString, short address, string hKey, string lKey, string path)
        {
            return ErrNoKey;
        }
    }
}
