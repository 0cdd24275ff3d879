/*
 * Converts four ARGB components to and from a 12-character string of three zero-padded digits
 * each, e.g. {255,0,128,64} and "255000128064".
 */
namespace SignalClockPh111
{
    public class Function
    {

        //ARGBのString化
        public string ARGB_ArrayToString(int[] a)
        {
            return a[0].ToString("000") + a[1].ToString("000") + a[2].ToString("000") + a[3].ToString("000");
        }

        //ARGBをString→配列に戻す
        public int[] ARGB_StringToArray(string s)
        {
            // Parsing needs at least 12 characters, and each 3-character slice must be numeric.
            int[] a = new int[4];
            a[0] = int.Parse(s.Substring(0, 3));
            a[1] = int.Parse(s.Substring(3, 3));
            a[2] = int.Parse(s.Substring(6, 3));
            a[3] = int.Parse(s.Substring(9, 3));

            return a;
        }
    }
}
