/*
 * Payload bodies for the character level-up, grade-up and scout requests; the material lists start
 * empty so callers can add UIDs directly.
 */
using System.Collections.Generic;
using WebSharedLib.Entity;

namespace WebSharedLib.PacketContent
{
    public class ReqCharacterLevelUp
    {
        public long UID;
        public List<long> MaterialUID = new List<long>();
    }

    public class ReqCharacterGradeUp
    {
        public long UID;
        public List<long> MaterialItem = new List<long>();
    }

    public class ReqCharacterScout
    {
        public int Grade;
        public int Count;
    }
}
