// Stand-in for SynqIt.HttpUtility, which the HTML view's EncodeURL and DecodeURL call. It hands
// on to System.Web.HttpUtility.
namespace SynqIt
{
    public class HttpUtility
    {
        public static string UrlEncode(string str)
        {
            return System.Web.HttpUtility.UrlEncode(str);
        }

        public static string UrlDecode(string str)
        {
            return System.Web.HttpUtility.UrlDecode(str);
        }
    }
}
