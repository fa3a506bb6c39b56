/*
 * Holds header and data text that NPWebPacketUtil decrypts and parses.
 */
using System;

namespace NPWebPacketLib
{
    public class NPWebRequest
    {
        public String Header;
        public String Data;

        public NPWebRequest() { }
    }
}
