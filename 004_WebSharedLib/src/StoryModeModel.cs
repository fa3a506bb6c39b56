/*
 * Story mode info and result models. The info request sends no payload and gets back LastPos and a
 * list of cleared stages. The result request sends the deck number, MVP UID, story code and friend
 * ID, and gets back user experience, characters and item entries. Both requests pass true as the
 * third base constructor argument.
 */
using NPWebPacketLib;
using WebSharedLib.Entity;
using System;
using System.Collections.Generic;

namespace WebSharedLib
{
	//StoryMode GetInfo
	public class WebReqStroyModeInfo : NPWebReqPacket
    {
        public const string apiURL = "/api/StoryMode/Info";
       
		public WebReqStroyModeInfo() : base(UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return null;
        }

        public string GetApiURL()
        {
            return apiURL;
        }
    }

    public class WebResStroyModeInfo : NPWebResPacket
    {
		public int		LastPos;
		public List<UserStoryModeInfo> ClearStage = new List<UserStoryModeInfo>();
    }
	
	//StoryMode Result
	public class WebReqStroyModeResult : NPWebReqPacket
    {
        public const string apiURL = "/api/StoryMode/Result";
        public PacketContent.ReqStoryModeResult Content = new PacketContent.ReqStoryModeResult();

        public WebReqStroyModeResult() : base(UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }
		public string GetApiURL () {
			return apiURL;
		}
    }

    public class WebResStroyModeResult : NPWebResPacket
    {
		public long UserExp;
		public List<Character> Character = new List<Character>();
		public List<long> Item = new List<long>();
    }

}
