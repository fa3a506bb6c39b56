using WebSharedLib;

namespace WebSharedLib
{
	/// <summary>
	/// These are the result codes shared by client and server. 0 is success, and each feature has
	/// its own numeric band: 1–10 common, 101–112 login, 201–205 equipment, 301–302 character,
	/// 10001–10003 ranking, 20001–20004 mailbox. Values must not be renumbered.
	/// </summary>
	public static class ResponseKey
	{
		public const int SUCCESS					= 0;
		
		//Common
		public const int ERROR_UNKNOWN				= 1;
		public const int ERROR_REQUEST_TYPE		= 2;
		public const int ERROR_HEADER_STRING		= 3;
		public const int ERROR_DATA_STRING			= 4;
		public const int ERROR_SESSION				= 5;
		public const int ERROR_SEQUENCE			= 6;
		public const int ERROR_REQUEST_DATA		= 7;
		public const int ERROR_DB					= 8;
		public const int ERROR_REQUEST_LIMIT		= 9;
		/// <summary>
		/// The code for a retry of the last packet is distinct from ERROR_SEQUENCE.
		/// </summary>
		public const int ERROR_LAST_PACKET_RETRY   = 10;

		//CreateUrl
		public const int ERROR_VERSION 				= 101;
		public const int ERROR_MAKE_SESSION 			= 102;
		public const int ERROR_REGISTER_SESSION		= 103;
		public const int ERROR_ACCOUNT 				= 104;
		public const int ERROR_PUBLISHER_TYPE 			= 105;
		public const int ERROR_STORE_TYPE 				= 106;
		/// <summary>
		/// A separate code from ERROR_VERSION, which lets iOS low-version failures be told apart.
		/// </summary>
		public const int ERROR_IOS_LOW_VERSION			= 107;
		public const int ERROR_DUPLICATE_LOGIN			= 108;
		public const int ERROR_CREATE_ACCOUNT			= 109;
		public const int ERROR_NO_USER_NAME			= 110;
		public const int ERROR_CREATE_USER_NAME		= 111;
		public const int ERROR_MAIN_INFO				= 112;
		
		//장비
		public const int ERROR_EQUIP_INVENTORY			= 201;
		public const int ERROR_EQUIP_UID				= 202;
		public const int ERROR_EQUIP_SLOT_TYPE			= 203;		//근거리,원거리 슬롯 틀림
		public const int ERROR_EQUIP_SLOT_CHARACTER	= 204;		//해당 캐릭터에 무기를 장착할 수 없음
		public const int ERROR_EQUIP_LEVEL				= 205;		//무기 만렙일 때
		
		//캐릭터관련
		public const int ERROR_CHARACTER_NOT_MAIN_UID_DATA = 301; //메인UID가 유저데이터에 없을때
		public const int ERROR_CHARACTER_NOT_MATERIAL_DATA = 302; //재료UID가 유저데이터에 없을때
		
		//Ranking
		public const int ERROR_RANKING_TOO_MANY_RANGE   = 10001;   //너무 큰 랭킹 범위.
		public const int ERROR_RANKING_PAST_EXPIRYTIME  = 10002;   //만료 시간 경과.
		public const int ERROR_RANKING_REDIS_LOCK       = 10003;   //체이싱 정보 락. 잠시만 기다려. 
		
		//Postbox
		public const int ERROR_POSTBOX_NOT_EXISTS_DATA		= 20001;	//우편 없음
		public const int ERROR_POSTBOX_NOT_EXISTS_PUBID	= 20002;	//유저 계정 없음
		public const int ERROR_POSTBOX_NOT_EXISTS_PC_ID	= 20003;	//캐릭터 없음
		public const int ERROR_POSTBOX_NOT_EXISTS_PC_NAME	= 20004;	//닉네임 없음
		
	}
}
