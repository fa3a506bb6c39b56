/*
 * Supplies the header values, plus CreeperID and SlotFiller, which request packets pass as key and
 * seed.
 */
using System;
namespace NPWebPacketLib
{
    public interface INPWebClient
    {
        void InitByte();
        Byte GetSeniorNo();
        void SetSeniorByte(Byte subSide);
        Byte GetSubByte();
        String GetSaveRandK();
        Byte[] CreeperID { get; set; }
        Byte[] SlotFiller { get; set; }
        void EvenByte();

    }
}
