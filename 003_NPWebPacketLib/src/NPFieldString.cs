/*
 * Holds the field names for a web packet's header and data.
 */
using System;

namespace NPWebPacketLib
{
    public static class NPFieldString
    {
        //Web Packet 정보
        public static readonly String Header = "headerinfo";
        public static readonly String Data = "data";
    }
}
