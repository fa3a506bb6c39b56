/*
 * Payload bodies for the ranking server calls, plus UserRankData, the row type in the rank list
 * response. Users are identified by UserName, and ReqUserRankList selects a span by StartRank and
 * EndRank.
 */
namespace WebSharedLib.PacketContent
{
	public class UserRankData
    {
        public string UserName;
        public int Score;
    }

    //UpdateRank
    public class ReqUserRankUpdate
    {
        public string UserName;
        public int Score;

    }


    //DeleteRank
    public class ReqUserRankDelete
    {
        public string UserName;
    }

    //IncreaseUserRank
    public class ReqUserRankIncrease
    {
        public string UserName;
        public int Score;
    }  

    //GetRankList
    public class ReqUserRankList
    {
        public int StartRank; 
        public int EndRank;
    }

    //GetRank
    public class ReqUserRank
    {
        public string UserName; 
    }
}
