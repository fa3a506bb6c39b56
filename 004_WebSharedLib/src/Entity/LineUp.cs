/*
 * One numbered deck, holding separate pitcher and hitter lists of positioned characters, each
 * starting empty.
 */
using System.Collections.Generic;

namespace WebSharedLib.Entity
{
    public class LineUp
    {
        public int DeckNo;
        public List<CharacterWithPosition> Pitcher = new List<CharacterWithPosition>();
        public List<CharacterWithPosition> Hitter = new List<CharacterWithPosition>();
    }
}
