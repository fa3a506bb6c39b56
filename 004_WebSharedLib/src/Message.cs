/*
 * Postbox mail models for listing, sending and receiving posts. All three requests pass true as
 * the third base constructor argument and expose their path through GetApiURL. PostboxData is the
 * per-post record in the list response, named in the same snake_case style as the payload classes
 * in ReqPostbox.
 */
using NPWebPacketLib;
using System;
using System.Collections.Generic;

namespace WebSharedLib
{
	public class PostboxData
    {
        public long		post_no;
		public string	post_code;
		public byte	attach_no;
		public int		item_code;
		public string	item_type_flag;
		public int		item_cnt;
		public string	tran_code;
		public DateTime	exp_time;
		public string	memo;
    }
	
	
	//PostboxList
	public class WebReqPostboxList:NPWebReqPacket
	{
		public const string apiURL = "/api/Postbox/GetPostboxList";
		public PacketContent.ReqPostboxList Content = new PacketContent.ReqPostboxList();
		
		public WebReqPostboxList() : base (UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) {}
		
		public override Object GetContentObject()
        {
            return Content;
        }
		
		public string GetApiURL () {
			return apiURL;
		}
	}
	
	public class WebResPostboxList : NPWebResPacket
    {
        public int count;
        /// <summary>
        /// Not initialized, so it is null until assigned; count is carried as a separate field and
        /// is not derived from this list.
        /// </summary>
        public List<PostboxData> list;
    }
	
	//SendPost
	public class WebReqPostboxSendPost:NPWebReqPacket
	{
		public const string apiURL = "/api/Postbox/SendPost";
		public PacketContent.ReqPostboxSendPost Content = new PacketContent.ReqPostboxSendPost();
		
		public WebReqPostboxSendPost() : base (UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) {}
		
		public override Object GetContentObject()
        {
            return Content;
        }
		
		public string GetApiURL () {
			return apiURL;
		}
	}
	
	public class WebResPostboxSendPost: NPWebResPacket
	{
		public long post_no;
	}
	
	//RecvPost
	public class WebReqPostboxRecvPost:NPWebReqPacket
	{
		public const string apiURL = "/api/Postbox/RecvPost";
		public PacketContent.ReqPostboxRecvPost Content = new PacketContent.ReqPostboxRecvPost();
		
		public WebReqPostboxRecvPost() : base (UrlData.BaseUrl, apiURL, true, "POST", 1, 20f) {}
		
		public override Object GetContentObject()
        {
            return Content;
        }
		
		public string GetApiURL () {
			return apiURL;
		}
	}
	
	public class WebResPostboxRecvPost: NPWebResPacket
	{
		public int count;
		/// <summary>
		/// Lists the succeeded post numbers; like the list response, count is a separate field, not
		/// computed from this list, and the list starts null.
		/// </summary>
		public List<long> SucceedPostNoList;
	}
}
