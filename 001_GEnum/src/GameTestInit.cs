using UnityEngine;

public class GameTestInit : BaseContainer
{
  protected override void Init ()
  {
    base.Init ();
  }
  
  protected override void Open ()
  {
    // 로딩 연출용 GamePlayUI 에서 패킷을 날린경우가 있으므로 로딩을 가장 먼저 올림
    LoadingUI loadUI = BaseSingleton<UIManager>.GetInstance().Open ("LoadingUI", false) as LoadingUI;
    loadUI.Load (new SingleGameLoader ());
    
    base.Open ();
  }
}
