/*
 * Header record sent with each request, filled through Set and serialized with either the client's
 * key and seed or ones given directly.
 */
using System;

namespace NPWebPacketLib
{
    public class NPWebRequestHeader 
    {
        public Byte SeniorID;
        public Byte JuniorID;
        public String LogExID;
        
        public NPWebRequestHeader()
        {
        }
        public void Set(Byte seniorID,Byte juniorID,String logExID)
        {
            SeniorID = seniorID;
            JuniorID = juniorID;
            LogExID = logExID;
        }
        /// <summary>
        /// Uses the client's CreeperID as the key and SlotFiller as the seed.
        /// </summary>
        public String Serialize(INPWebClient webClient)
        {
            return NPWebPacketSerialization.Serialize(webClient.CreeperID, webClient.SlotFiller, this);
        }
        public String Serialize(Byte[] key, Byte[] seed)
        {
            return NPWebPacketSerialization.Serialize(key, seed, this);
        }

    }
}
