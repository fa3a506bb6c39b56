/*
 * Shows game judgment texts such as strike or out one after another, for one second each.
 * AddJudgment queues a type and starts StartView unless it is already running. That coroutine
 * drains the queue, including entries added in the meantime, then hides the sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TootaJudgmentUI : MonoBehaviour {
	
	[SerializeField]
	private UISprite				m_textSprite;				
	[SerializeField]
	private TweenScale				m_textTween;				// 演出

	private string[]				m_judgmentName = {			// ゲームジャッジタイプ
		"ball", 
		"change", 
		"foul", 
		"homerun", 
		"lose", 
		"out", 
		"safe", 
		"strike", 
		"win"
	};
	private const float				viewTime = 1;				// 表示時間

	private bool					b_View;						// ビュー用
	private Queue<GEnum.JUDGMENTTYPE> m_judgments = new Queue<GEnum.JUDGMENTTYPE>();	// キャッシュキュー

	// ゲームジャッジを追加/表示
	public void AddJudgment(GEnum.JUDGMENTTYPE _type)
	{
		// キャッシュキューに追加
		m_textSprite.gameObject.SetActive(true);
		m_judgments.Enqueue(_type);
		// ビュー中じゃなければビュー開始
		if( !b_View )
			StartCoroutine(StartView());

	}

	// ビュー
	private IEnumerator StartView()
	{
		b_View = true;													// 表示拒否
		while( m_judgments.Count > 0 )									// キューが空になるまで演出
		{
			// アクションを読み込み/設定
			GEnum.JUDGMENTTYPE actionType = m_judgments.Dequeue();
			// The array is indexed by the enum value, so GEnum.JUDGMENTTYPE must list its nine
			// values in the same order as m_judgmentName.
			m_textSprite.spriteName = string.Format("ingame_text_{0}", m_judgmentName[(int)actionType]);
			m_textSprite.MakePixelPerfect();
			m_textTween.PlayForward();
			yield return new WaitForSeconds(viewTime);
			m_textTween.ResetToBeginning();
		}
		b_View = false;													// 表示可能宣言
		m_textSprite.gameObject.SetActive(false);
	}
}
