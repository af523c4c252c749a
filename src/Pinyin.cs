/*
 * Builds a lowercase initials string from text. ASCII letters and digits are kept. Each two-byte
 * GB2312 character is mapped to a letter by comparing its code with the start values in areaCode.
 */
using System.Text;

//汉字拼音首字母
public class Pinyin
{
    //GB2312 一级汉字按拼音排序，各首字母起始区位码（a..z，i/u/v 无汉字）
    private static readonly int[] areaCode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };

    //张三 -> zs；字母数字保留（小写），其他字符略去
    public static string GetFirst(string text)
    {
        StringBuilder sb = new StringBuilder();
        Encoding gb = null;
        try
        {
            // If the runtime cannot supply gb2312, the call throws and gb stays null, so every
            // non-ASCII character is dropped.
            gb = Encoding.GetEncoding("gb2312");
        }
        catch
        {
        }
        foreach (char ch in text ?? "")
        {
            if (ch < 128)
            {
                if (char.IsLetterOrDigit(ch))
                {
                    sb.Append(char.ToLower(ch));
                }
                continue;
            }
            if (gb == null)
            {
                continue;
            }
            byte[] b = gb.GetBytes(ch.ToString());
            // A character that gb2312 cannot encode becomes a single replacement byte and is
            // skipped here.
            if (b.Length != 2)
            {
                continue;
            }
            int code = b[0] * 256 + b[1];
            // Scanning from z downward picks the highest letter whose start is <= code: 45300
            // passes 45253 at index 1 but not 45761, giving 'b'. i, u and v share their start with
            // the next letter, so the downward scan never emits them. Codes below 45217, or at
            // 55290 and above, get no letter.
            for (int i = 25; i >= 0; i--)
            {
                if (code >= areaCode[i] && code < 55290)
                {
                    sb.Append((char)('a' + i));
                    break;
                }
            }
        }
        return sb.ToString();
    }
}
