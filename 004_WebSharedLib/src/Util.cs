/*
 * Thin wrappers over NPCrypt for profile URLs. An empty input returns string.Empty without calling
 * NPCrypt, and a null input throws a NullReferenceException at the Length check.
 */
using NPCommonLib;

namespace WebSharedLib
{
    public static class Util
    {
        public static string EncrypProfileUrl(string profileUrl, byte[] key, byte[] seed)
        {
            if (profileUrl.Length == 0)
            {
                return string.Empty;
            }

            return NPCommonLib.NPCrypt.Encrypt(profileUrl, key, seed);
        }

        public static string DecryptProfileUrl(string encryptedData, byte[] key, byte[] seed)
        {
            if (encryptedData.Length == 0)
            {
                return string.Empty;
            }

            return NPCommonLib.NPCrypt.Decrypt(encryptedData, key, seed);
        }
    }
}
