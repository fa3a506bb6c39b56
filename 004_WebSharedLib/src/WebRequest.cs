/*
 * Holds the two server base URLs and a sample request/response pair. The URLs are static fields,
 * not constants, and each request constructor reads them when it runs. Changing them therefore
 * affects only requests built afterwards.
 */
using NPWebPacketLib;
using System;
namespace WebSharedLib
{
    public static class UrlData
    {
		public static string BaseUrl = "http://localhost:13684";
        public static string RankUrl = "http://localhost:13700";
    }

    #region Sample

    public class WebReqMainInfoSample : NPWebReqPacket
    {
        public WebReqMainInfoSample() : base(UrlData.BaseUrl, "/api/MainInfoSample/Post", false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebResMainInfoSample : NPWebResPacket
    {
        public long pcid;
        public string userName;
    }

    #endregion
}
