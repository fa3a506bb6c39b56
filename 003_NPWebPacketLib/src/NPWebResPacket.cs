/*
 * Base for response bodies: it carries a result code meant to be compared with the static values,
 * and serializes either through NPCrypt or as plain JSON.
 */
using System;

namespace NPWebPacketLib
{
    public abstract class NPWebResPacket 
    {
        public static Int32 FailLogin = -2;
        public static Int32 Fail = -1;
        public static Int32 Success = 0;
        public Int32 Result;
        public Int32 ResKey;
        public Int32 FailLoginVal;
        public String IPAddress;

        public NPWebResPacket() {
            
        }
        public String Serialize(Byte[] key, Byte[] seed)
        {
            return NPWebPacketSerialization.Serialize(key, seed, this);
        }
        /// <summary>
        /// Returns plain JSON, without the NPCrypt step that Serialize applies.
        /// </summary>
        public String JsonString()
        {
            return NPCommonLib.Json.NPJson.ToString(this);
        }
    }
}
