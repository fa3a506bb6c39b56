/*
 * Base for outgoing requests: it holds the target URL and request options and produces the header
 * and content strings to send. SerializeHeader refills the header from the web client on each
 * call, and each subclass supplies the body through GetContentObject.
 */
using System;

namespace NPWebPacketLib
{
    public abstract class NPWebReqPacket
    {
        public String MainUrl;
        public String SubUrl;
        public Boolean IsSSL;
        public String RequestType;
        public int RetryN;
        public float TimeOut;
        public NPWebRequestHeader WebReqHeader;

        /// <summary>
        /// Defaults give a POST without SSL, one retry and a TimeOut of 20; the header stays empty
        /// until SerializeHeader fills it.
        /// </summary>
        public NPWebReqPacket(String url, String subUrl = "", Boolean isSSL = false, String requestType = "POST", Int32 retryN = 1, float timeOut = 20f)
        {
            this.MainUrl = url;
            this.SubUrl = subUrl;
            this.IsSSL = isSSL;
            this.RequestType = requestType;
            this.RetryN = retryN;
            this.TimeOut = timeOut;
            this.WebReqHeader = new NPWebRequestHeader();
        }
        private void SetContentHeader(INPWebClient webClient)
        {
            WebReqHeader.Set(webClient.GetSeniorNo(), webClient.GetSubByte(), webClient.GetSaveRandK());
        }
        public String SerializeHeader(INPWebClient webClient)
        {
            SetContentHeader(webClient);
            return this.WebReqHeader.Serialize(webClient); 
        }
        public String SerializeContent(INPWebClient webClient)
        {
            object content = GetContentObject();
            if (content == null)
            {
                // A subclass that returns null sends an empty string instead of serialized JSON.
                return String.Empty;
            }
            return NPWebPacketSerialization.Serialize(webClient.CreeperID, webClient.SlotFiller, content);
        }
        public abstract object GetContentObject();
       

    }
}
