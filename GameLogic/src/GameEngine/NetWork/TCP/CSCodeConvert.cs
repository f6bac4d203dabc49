using System.Text;

namespace GameEngine.NetWork.TCP
{
    public class CSCodeConvert
    {
        /// <summary>
        /// Two lower-case hex digits per byte, e.g. {0x0f, 0xa0} -> "0fa0".
        /// </summary>
        public static string BytesToHexStr(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; ++i)
            {
                sb.Append(bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
