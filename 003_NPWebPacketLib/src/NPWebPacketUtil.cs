/*
 * Parses the header and data strings of an incoming NPWebRequest back into objects, using the key
 * and seed they were produced with, and logs an error when parsing yields nothing.
 */
using System;

namespace NPWebPacketLib
{
    public class NPWebPacketUtil
    {
        public static NPWebRequestHeader GetRequestHeader(Byte[] key, Byte[] seed,NPWebRequest request)
        {
            // Deserialize logs its own exception; the check below adds a second log line that
            // shows the raw header text.
            NPWebRequestHeader requestHeader = NPWebPacketSerialization.Deserialize<NPWebRequestHeader>(key, seed, request.Header);
            if (requestHeader == null || requestHeader.Equals(null))
            {
                NPCommonLib.NPLog.PrintError(String.Format(
                    @"[NPWebPacketUtil] GetRequestHeader - 헤더 에러(RequestHeader:{0})",
                    request.Header));
            }
            // A null header is still returned, so callers must check it themselves.
            return requestHeader;
        }
        public static T GetRequestContent<T>(Byte[] key, Byte[] seed, NPWebRequest request)
        {
            T packet = NPWebPacketSerialization.Deserialize<T>(key, seed, request.Data);
            if (packet == null || packet.Equals(default(T)))
            {
                NPCommonLib.NPLog.PrintError(String.Format(
                    @"[NPWebPacketUtil] GetRequestContent - 헤더 에러(RequestData:{0})",
                    request.Data));
            }
            return packet;
        }
    }
}
