/*
 * Turns objects into JSON text, run through NPCrypt.Encrypt with a key and seed by default, and
 * turns such text back into objects. Every method catches and logs any exception, so callers get
 * an empty string, a default value or null instead of an exception.
 */
using System;
namespace NPWebPacketLib
{
    public class NPWebPacketSerialization
    {
        /// <summary>
        /// Key and seed are used only when isCrypt is true; otherwise the plain JSON is returned.
        /// </summary>
        public static String Serialize(Byte[] key, Byte[] seed,Object contentObject, Boolean isCrypt = true)
        {
            try
            {
                String json = NPCommonLib.Json.NPJson.ToString(contentObject);
                if (isCrypt)
                {
                    return NPCommonLib.NPCrypt.Encrypt(json, key, seed);
                }
                else
                {
                    return json;
                }
            }
            catch (Exception e)
            {
                NPCommonLib.NPLog.PrintError(String.Format(
                @"[NPWebPacketSerialization] Serialize - 에러(Message:{0})",
                e.Message));
                // An empty string means failure, the same value SerializeContent returns when
                // there is no content.
                return String.Empty;
            }
        }
        /// <summary>
        /// Text must be read back with the same key, seed and isCrypt setting that Serialize used
        /// to produce it.
        /// </summary>
        public static T Deserialize<T>(Byte[] key, Byte[] seed, String txt, Boolean isCrypt = true)
        {
            try
            {
                String json;
                if (isCrypt)
                {
                    json = NPCommonLib.NPCrypt.Decrypt(txt, key, seed);
                }
                else
                {
                    json = txt;
                }
                return NPCommonLib.Json.NPJson.ToObject<T>(json, true);
            }
            catch (Exception e)
            {
                NPCommonLib.NPLog.PrintError(String.Format(
                @"[NPWebPacketSerialization] Deserialize - 에러(Message:{0})",
                e.Message));
                // For reference types this is null, which GetRequestHeader checks for.
                return default(T);
            }
        }
        /// <summary>
        /// Same steps as the generic overload, for a target type known only at run time.
        /// </summary>
        public static object Deserialize(Byte[] key, Byte[] seed, String txt, Type type, Boolean isCrypt = true)
        {
            try
            {
                String json;
                if (isCrypt)
                {
                    json = NPCommonLib.NPCrypt.Decrypt(txt, key, seed);
                }
                else
                {
                    json = txt;
                }
                return NPCommonLib.Json.NPJson.ToObject(json, type, true);
            }
            catch (Exception e)
            {
                NPCommonLib.NPLog.PrintError(String.Format(
                @"[NPWebPacketSerialization] Deserialize - 에러(Message:{0})",
                e.Message));
                return null;
            }
        }

        
    }
}
