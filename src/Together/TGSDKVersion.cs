/*
 * Holds the version string of the Together SDK.
 */
namespace Together
{
    public class TGSDKVersion
    {
        public static string TGSDKVERSION = "1.8.2";
    }
}
