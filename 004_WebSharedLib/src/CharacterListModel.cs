/*
 * Request/response pairs for the character endpoints: listing, level-up, grade-up and scout. Each
 * request class derives from NPWebReqPacket and passes UrlData.BaseUrl and its own path to the
 * base constructor. It hands its payload back through GetContentObject, and the matching response
 * class derives from NPWebResPacket and carries the fields read back. The list request has no
 * payload and returns null. The others expose a Content object from the PacketContent namespace,
 * which callers fill in before sending.
 */
using NPWebPacketLib;
using WebSharedLib.Entity;
using System;
using System.Collections.Generic;

namespace WebSharedLib
{
    public class WebReqCharacterList : NPWebReqPacket
    {
        public const string apiURL = "/api/Character/List";
       
        public WebReqCharacterList() : base(UrlData.BaseUrl, apiURL, false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return null;
        }

        public string GetApiURL()
        {
            return apiURL;
        }

    }

    public class WebResCharacterList : NPWebResPacket
    {
        /// <summary>
        /// Initialized empty, so code reading a freshly constructed response can iterate it without
        /// a null check.
        /// </summary>
        public List<Character> Character = new List<Character>();
    }

    public class WebReqCharacterLevelUp : NPWebReqPacket
    {
        public const string apiURL = "/api/Character/LevelUp";
        /// <summary>
        /// Fill UID and MaterialUID before sending; GetContentObject returns this same instance,
        /// not a copy.
        /// </summary>
        public PacketContent.ReqCharacterLevelUp Content = new PacketContent.ReqCharacterLevelUp();

        public WebReqCharacterLevelUp() : base(UrlData.BaseUrl, apiURL, false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }

        public string GetApiURL()
        {
            return apiURL;
        }
    }

    public class WebResCharacterLevelUp : NPWebResPacket
    {
        public long UID;
        public long Exp;
        public long MaxExp;
        public long Gold;
        /// <summary>
        /// Starts empty, like the other list fields on these response types.
        /// </summary>
        public List<long> DelUID = new List<long>();
    }

    public class WebReqCharacterGradeUp : NPWebReqPacket
    {
        public const string apiURL = "/api/Character/GradeUp";
        public PacketContent.ReqCharacterGradeUp Content = new PacketContent.ReqCharacterGradeUp();

        public WebReqCharacterGradeUp() : base(UrlData.BaseUrl, apiURL, false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }

        public string GetApiURL()
        {
            return apiURL;
        }
    }

    public class WebResCharacterGradeUp : NPWebResPacket
    {
        public int Code;
        public long Exp;
    }

    public class WebReqCharacterScout : NPWebReqPacket
    {
        public const string apiURL = "/api/Character/Scout";
        public PacketContent.ReqCharacterScout Content = new PacketContent.ReqCharacterScout();

        public WebReqCharacterScout() : base(UrlData.BaseUrl, apiURL, false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return Content;
        }

        public string GetApiURL()
        {
            return apiURL;
        }

    }

    public class WebResCharacterScout : NPWebResPacket
    {
        public int Code;
        public long Exp;
    }

}
