/*
 * Defines WebReqCreate, a request with no payload built with the same path constant and third
 * constructor argument as WebReqLogin, and WebResCreate, a response type with no fields of its
 * own.
 */
using NPWebPacketLib;
using System;

namespace WebSharedLib
{
    public class WebReqCreate : NPWebReqPacket
    {
        public const string apiURL = "/api/Account/Login";

        public WebReqCreate() : base(UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) { }
		
		public override Object GetContentObject()
        {
            return null;
        }
		
		public string GetApiURL () {
			return apiURL;
		}
    }
	
	public class WebResCreate : NPWebResPacket
	{
	}
}
