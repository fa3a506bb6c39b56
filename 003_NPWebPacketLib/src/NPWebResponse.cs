/*
 * Holds the data text of a response, with no separate header string.
 */
using System;
using NPCommonLib;

namespace NPWebPacketLib
{
    public class NPWebResponse
    {
        public String Data;
        public NPWebResponse()
        {
            
        }
    }
}
