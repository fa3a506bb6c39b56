namespace WebSharedLib.Entity
{
    /// <summary>
    /// Story progress for one chapter, as listed in the story mode info response.
    /// </summary>
    public class UserStoryModeInfo
    {
        public int Chapter;			//스토리모드 스테이지
        public int MaxStage;		//스토리모드 ㅡ스퇴지 최고 기록
        public int UserStar;		//별갯수
    }
}
