/*
 * Rank category enums; each ends with RANK_MAX set to 16.
 */
namespace WebSharedLib.Define
{
	public enum USER_RANK_TYPE
	{
		BATTLE_WEEK			= 0,  		//승리수
		RANK_MAX			= 16
	}
	
	public enum COMPETITON_RANK_TYPE
	{
		HOMERUN				= 1,  		// 통산 홈런수
		RANK_MAX			= 16
	}
}
