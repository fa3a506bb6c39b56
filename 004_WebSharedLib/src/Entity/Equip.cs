namespace WebSharedLib.Entity
{
    /// <summary>
    /// One piece of equipment owned by a character. Slot records which equip slot of that character
    /// holds it.
    /// </summary>
    public class Equip
    {
        public int Code;   //무기코드
        public long UID;   //고유번호
        public long Exp;   //경험치
        public int Slot;    //무기장착슬롯
    }
}
