using System;

namespace WebSharedLib.PacketContent
{
	public class RequestLogin
	{
		public string PubID;					//게임센터 ID
		/// <summary>
		/// The value set is the one defined in Define.PubType.
		/// </summary>
		public byte PubType; //로그인 타입(0: 카카오톡, 1: 넷마블(구글,페이스북,트위터, 게임센터))
		/// <summary>
		/// The numbers in the comment differ from Define.AppStoreType, where Google Play is 0.
		/// Check which scheme the server reads before changing either.
		/// </summary>
		public int StoreType;						//마켓타입(1: 구글, 2: 애플, 10: 원스토어)
		public long Version;					//버전
		public byte OSType;		//플랫폼정보, ProtocolDefine.ios, ProtocolDefine.android 
		public string ProfileUrl;					//프로필 이미지 url
	}

	public class RequestVersion
	{
		public long ClientVersion = 0;					//버전
		public byte OSType;		//플랫폼정보, ProtocolDefine.ios, ProtocolDefine.android 
	}

	//StoryMode Result
	public class ReqStoryModeResult
	{
		/// <summary>
		/// Deck index from 0 to 3, one per entry of the Deck list in the main info response.
		/// </summary>
		public int DeckNo;                  //덱번호 0-3
		public long MvpUID;                 //MVP 캐릭터 UID         
		public int StoryCode;               //결과
		public string FriendID;                //친구아이디
	}
}
