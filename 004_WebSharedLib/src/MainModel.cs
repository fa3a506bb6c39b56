/*
 * Fetches the main-screen summary. The request sends no payload, and the response carries the
 * user's name, experience, stamina figures, currencies and a list of decks. Deck starts empty, and
 * each entry is a LineUp with its own pitcher and hitter lists.
 */
using NPWebPacketLib;
using WebSharedLib.Entity;
using System;
using System.Collections.Generic;

namespace WebSharedLib
{
	//전체
	public class WebReqMainBasicInfo : NPWebReqPacket
    {
        public const string apiURL = "/api/Main/BasicInfo";
       
        public WebReqMainBasicInfo() : base(UrlData.BaseUrl, apiURL, false, "POST", 1, 20f) { }

        public override Object GetContentObject()
        {
            return null;
        }

        public string GetApiURL()
        {
            return apiURL;
        }

    }

    public class WebResMainBasicInfo : NPWebResPacket
    {
        public string	Name;				        //사용자 닉네임
		public long	CurrentExp;
		public int	Stamina;
        public int	MaxStamina;
        public int	ChargeTime;
        public int	RemainTime;
        public int	Cost;
        public int	MGBall;
        public int	Gold;
        public List<LineUp> Deck = new List<LineUp>();
    }
	

  
}
