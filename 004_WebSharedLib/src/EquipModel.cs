/*
 * Request/response pairs for the equipment endpoints: inventory fetch, slot change, level-up and
 * evolution. Unlike the character models, these classes write their path literals inline in the
 * constructor and have neither an apiURL constant nor a GetApiURL method. Each request returns its
 * PacketContent object from GetContentObject. The inventory request's content class has no fields,
 * so that request sends an empty object rather than null.
 */
using NPWebPacketLib;
using WebSharedLib.PacketContent;
using WebSharedLib.Entity;
using System;
using System.Collections.Generic;

namespace WebSharedLib
{
	//Equip Inventory
    public class WebReqGetEquipInventory : NPWebReqPacket
    {
		public PacketContent.ReqGetEquipInventory Content = new PacketContent.ReqGetEquipInventory();
		
		public WebReqGetEquipInventory() : base(UrlData.BaseUrl, "/api/Equip/GetInventory", false, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
    }

	public class WebResGetEquipInventory:NPWebResPacket
	{
		/// <summary>
		/// Not initialized, so it stays null unless the response assigns it.
		/// </summary>
		public List<EquipData> EquipList;
	}

	//SlotChange
	public class WebReqSlotChangeEquip : NPWebReqPacket
    {
		public PacketContent.ReqSlotChangeEquip Content = new PacketContent.ReqSlotChangeEquip();
		
		public WebReqSlotChangeEquip() : base(UrlData.BaseUrl, "/api/Equip/SlotChange", false, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
    }

	public class WebResChangeEquipSlot:NPWebResPacket
	{
	}

	//LevelUpEquip
	 public class WebReqLevelUpEquip : NPWebReqPacket
    {
		/// <summary>
		/// MaterialUIDs in this content class starts null, unlike the character level-up material
		/// list, so callers must assign a list before adding UIDs.
		/// </summary>
		public PacketContent.ReqLevelUpEquip Content = new PacketContent.ReqLevelUpEquip();
		
		public WebReqLevelUpEquip() : base(UrlData.BaseUrl, "/api/Equip/LevelUp", false, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
    }

	public class WebResLevelUpEquip:NPWebResPacket
	{
		public int		Gold;	//재화
		public long UID;		//장비UID
		public long		Exp;	//현재경험치
	}
	
	//EvolutionEquip
	 public class WebReqEvolutionEquip : NPWebReqPacket
    {
		public PacketContent.ReqEvolutionEquip Content = new PacketContent.ReqEvolutionEquip();
		
		public WebReqEvolutionEquip() : base(UrlData.BaseUrl, "/api/Equip/Evolution", false, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
    }

	public class WebResEvolutionEquip:NPWebResPacket
	{
		public int	Gold;		//재화
		public EquipData Equip;
	}

}
