/*
 * Plain data shapes for a character and its equipment. CharacterWithPosition repeats every
 * Character field and adds attack and defense position bytes. It does not inherit from Character,
 * so the two cannot be converted implicitly.
 */
using System.Collections.Generic;

namespace WebSharedLib.Entity
{
    public class Character
    {
        public long UID;            //고유번호
        public int Code;            //캐릭터코드
        public long Exp;            //경험치
        public int BreakCnt;        //돌파횟수
        public List<Equip> Equip = new List<Equip>();
    }

    public class CharacterWithPosition
    {
        public byte AttPos;         //공격시 위치
        public byte DefPos;         //수비시 위치
        public long UID;            //고유번호
        public int Code;            //캐릭터코드
        public long Exp;            //경험치
        public int BreakCnt;        //돌파횟수
        public List<Equip> Equip = new List<Equip>();
    }
}
