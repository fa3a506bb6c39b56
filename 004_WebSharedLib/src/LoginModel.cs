/*
 * Request/response pairs for login, user-name creation and version checking. Login and user-name
 * creation pass true as the third base constructor argument, while the version check passes false.
 * Each request returns its PacketContent payload from GetContentObject. WebResLogin carries the
 * profile URL in encrypted form, the counterpart of Util.DecryptProfileUrl.
 */
using NPWebPacketLib;
using System;

namespace WebSharedLib
{
    public class WebReqLogin : NPWebReqPacket
    {
        public const string apiURL = "/api/Account/Login";
		public PacketContent.RequestLogin Content = new PacketContent.RequestLogin();
		
        public WebReqLogin() : base(UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
		
		public string GetApiURL () {
			return apiURL;
		}
    }
	
	public class WebResLogin : NPWebResPacket
	{
		public string UTeamIax;				//OTP
		public byte[] TeamIax;
        public byte[] FlowIax;

        public string Token;							//Token
		public string PubID;							//게임센터 ID
		public string EncryptProfileUrl;				//프로필 이미지 Url
	}
	//---------------------------------------------CreateUserName

	public class WebReqCreateUserName : NPWebReqPacket
    {
        public const string apiURL = "/api/CreateUserName";
		public PacketContent.ReqCreateUserName Content = new PacketContent.ReqCreateUserName();
		
        public WebReqCreateUserName() : base(UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
		
		public string GetApiURL () {
			return apiURL;
		}
    }
	
	public class WebResCreateUserName : NPWebResPacket
	{
		public string extraCMOX;
		public string userName;
	}
	
	//-------------------------------------------version
	public class WebRequestVersion : NPWebReqPacket
    {
        public const string apiURL = "/api/Version/Check";
        public PacketContent.RequestVersion Content = new PacketContent.RequestVersion();

		
        public WebRequestVersion() : base(UrlData.BaseUrl, apiURL, false, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return Content;
        }
		
		public string GetApiURL () {
			return apiURL;
		}
    }
	
	public class WebResponseVersion : NPWebResPacket
	{
		/// <summary>
		/// Version is an int here while RequestVersion.ClientVersion is a long, so comparing the
		/// two widens Version to long.
		/// </summary>
		public int Version;
		public string MarketURL;
		public bool Maintenance;
	}
}
