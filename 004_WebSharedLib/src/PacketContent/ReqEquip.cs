using System;
using System.Collections.Generic;

namespace WebSharedLib.PacketContent
{
    /// <summary>
    /// Equipment as returned by the inventory and evolution calls. Unlike Equip, it carries a
    /// creation time and no slot.
    /// </summary>
    public class EquipData
    {
        public int		Code;
		public long		UID;
		public long		Exp;
		public DateTime CreateTime;
    }

    /// <summary>
    /// Empty body. The inventory request needs nothing beyond the session.
    /// </summary>
    public class ReqGetEquipInventory
	{
	}
	
	public class ReqSlotChangeEquip
	{
		public long 	CharacterUID;
		public byte		Slot;               //근거리=1, 원거리=2
		/// <summary>
		/// Sending 0 here unequips the slot rather than naming an item.
		/// </summary>
		public long		EquipUID;                   //0이면 슬롯에서 장착해제
	}

	public class ReqLevelUpEquip
	{
		public long			   TargetUID;                    //강화할 장비 UID
		/// <summary>
		/// Not pre-initialised, unlike the character material lists, so it is null until the caller
		/// assigns a list.
		/// </summary>
		public List<long>	   MaterialUIDs;                //강화에 사용할 장비 UID
	}
	
	public class ReqEvolutionEquip
	{
		public long			TargetUID;                    //진화할 장비 UID
		public long			MaterialUID;                //진화에 사용할 장비 UID
	}
	
}
