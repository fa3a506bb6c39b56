/*
 * Request/response pairs for the ranking service: update, increase, delete, list and single
 * lookup. Every request here is built on UrlData.RankUrl instead of BaseUrl, so these calls go to
 * a separate server URL from the game endpoints. Each request returns its PacketContent payload
 * from GetContentObject. The update and delete responses have no fields of their own.
 */
using NPWebPacketLib;
using WebSharedLib.PacketContent;
using System;
using System.Collections.Generic;

namespace WebSharedLib
{
    //UpdateRank
    public class WebReqUserRankUpdate : NPWebReqPacket
    {
		public PacketContent.ReqUserRankUpdate Content = new PacketContent.ReqUserRankUpdate();
        
		/// <summary>
		/// The path literal goes straight to the base constructor; these rank classes have no
		/// apiURL constant or GetApiURL method.
		/// </summary>
		public WebReqUserRankUpdate() : base(UrlData.RankUrl, "/api/User/Update", false, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
    }

	public class WebResUserRankUpdate:NPWebResPacket
	{
	}

    //IncreaseUserRank
    public class WebReqUserRankIncrease : NPWebReqPacket
    {

        public PacketContent.ReqUserRankIncrease Content = new PacketContent.ReqUserRankIncrease();

        public WebReqUserRankIncrease() : base(UrlData.RankUrl, "/api/User/Increase", false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }
    }

    public class WebResUserRankIncrease:NPWebResPacket
	{
		public int Score;
	}

    //DeleteRank
    public class WebReqUserRankDelete : NPWebReqPacket
    {

        public PacketContent.ReqUserRankDelete Content = new PacketContent.ReqUserRankDelete();

        public WebReqUserRankDelete() : base(UrlData.RankUrl, "/api/User/Delete", false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }
    }

    public class WebResUserRankDelete:NPWebResPacket
	{
	}

    //GetRankList
    public class WebReqUserRankList : NPWebReqPacket
    {

        public PacketContent.ReqUserRankList Content = new PacketContent.ReqUserRankList();

        public WebReqUserRankList() : base(UrlData.RankUrl, "/api/User/GetRankList", false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }
    }

	public class WebResUserRankList:NPWebResPacket
	{
		public int StartRank;
		/// <summary>
		/// Starts empty, so a response with no rows can still be iterated.
		/// </summary>
		public List<UserRankData> RankList = new List<UserRankData>();
	}

    //GetRank
    public class WebReqUserRank : NPWebReqPacket
    {

        public PacketContent.ReqUserRank Content = new PacketContent.ReqUserRank();

        public WebReqUserRank() : base(UrlData.RankUrl, "/api/User/GetRank", false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }
    }

	public class WebResUserRank:NPWebResPacket
	{
		public bool IsExist;
		public int  Rank;
        public string UserName;
        public int Score;
    }
}
