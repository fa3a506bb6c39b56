/*
 * Holds the plate referee and three base referees in an array indexed by REFEREETYPE and drives
 * them as a group. Awake calls Init on each one, so all four slots must be filled before the scene
 * starts. InitPa places them at fixed field spots at the start of each plate appearance and hides
 * the plate referee in the hitter view. The other calls pass ball tracking and out or safe
 * gestures to the referee who covers the given base. The group calls skip inactive referees.
 */
using UnityEngine;



/*
 2017/09/06 塁審の生成と動作のデータ管理するやつ
 */

// 塁審の管理
public class RefereeManager : MonoBehaviour {

	public enum REFEREETYPE {
		CENTER = 0,
		BASE1 = 1,
		BASE2 = 2,
		BASE3 = 3,
		MAX
	}

	// 塁審のクラス
	public Referee[] m_referee = new Referee[(int)REFEREETYPE.MAX];


	//----------制御関数---------------------------------------------------
	// Awake関数
	public void Awake () {
		for (int i = 0; i < (int)REFEREETYPE.MAX; i++) {
			m_referee[i].Init ();
		}
	}

	// 塁審：試合開始時。ポジションとかセットする。
	public void InitPa () {

		// ポジションのセット
		m_referee [(int)REFEREETYPE.CENTER].SetPosition (new Vector3 (0f, 0.02f, -3f));
		m_referee [(int)REFEREETYPE.BASE1].SetPosition (new Vector3 (27f, 0.02f, 26f));

		// Only the second-base referee depends on the hitter side: x is -2 for a left-handed
		// hitter and 2 otherwise.
		if (GameManager.GetInstance ().GetNowHitterPosition () == GEnum.HITTERPOSITION.LEFT) {	// 左打ち
			m_referee [(int)REFEREETYPE.BASE2].SetPosition (new Vector3 (-2f, 0.02f, 50f));
		}else{																					// 右打ち
			m_referee [(int)REFEREETYPE.BASE2].SetPosition (new Vector3 (2f, 0.02f, 50f));
		}

		m_referee [(int)REFEREETYPE.BASE3].SetPosition (new Vector3 (-27f, 0.02f, 26f));


		// その他
		for (int i = 0; i < (int)REFEREETYPE.MAX; i++) {

			// 主審打者視点
			if (i==(int)REFEREETYPE.CENTER && PlayManager.GetInstance().m_state == PlayManager.State.HitterView) {
				if (m_referee[i].gameObject.activeSelf) {
					m_referee[i].gameObject.SetActive (false);
				}
			}
			else{

				if (!m_referee[i].gameObject.activeSelf) {
					m_referee[i].gameObject.SetActive (true);
				}


				if (i == (int)REFEREETYPE.CENTER || i == (int)REFEREETYPE.BASE2) {
					m_referee [i].PlayAnimIdle();
				}else if (i == (int)REFEREETYPE.BASE1 || i == (int)REFEREETYPE.BASE3) {
					m_referee [i].PlayAnimIdle();
				}

				// 正面向け
				m_referee [i].SetTargetAngle(Vector3.zero);
			}
		}
	}

	// 塁審配置:プレイボール時。配置ではなくアニメーションの話
	public void SetReady () {

		for (int i = 0; i < (int)REFEREETYPE.MAX; i++) {
			// Inactive referees, such as the plate referee in hitter view, are skipped.
			if (m_referee [i].gameObject.activeSelf) {
				m_referee [i].PlayAnimIdle();
			}
		}
	}

	// 塁審アニメ：基本状態へ。主審以外の全塁審。
	public void SetBaseRefereeIdleAni() {
		for (int i = 0; i < (int)REFEREETYPE.MAX; i++) {
			if (m_referee[i].gameObject.activeSelf) {
				// The plate referee is left alone even when it is active.
				if (i != (int)REFEREETYPE.CENTER) {
					m_referee[i].PlayAnimIdle();
				}
			}
		}
	}

	// ボールの位置にセット。
	public void SetBallAngle () {

		for (int i = 0; i < (int)REFEREETYPE.MAX; i++) {
			if (m_referee[i].gameObject.activeSelf) {
				m_referee[i].SetBallAngle ();
			}
		}
	}

	// ベースの識別子から何塁の塁審かを検出。塁番号を0始まりのやつにする。
	public int GetBaseReferee(Base b) {

		// Any base other than Base1 to Base3 falls back to CENTER, index 0.
		int referee_id = (int)REFEREETYPE.CENTER;

		if (b == Base.Base1) {
			referee_id = (int)REFEREETYPE.BASE1;
		} else if (b == Base.Base2) {
			referee_id = (int)REFEREETYPE.BASE2;
		} else if (b == Base.Base3) {
			referee_id = (int)REFEREETYPE.BASE3;
		}

		return referee_id;
	}

    // 塁審アニメ：アウトジェスチャー。
    public void SetOutAni(Base b, bool flag) {
    
		int referee_id = GetBaseReferee (b);

		// The referee turns toward the base from BallPark.GetBasePos2 before the gesture.
		m_referee [referee_id].SetTargetAngle (BallPark.GetBasePos2 (b));
		// When flag is true, Common.RandRatio(50f) picks gesture type 0 or 1; when it is false,
		// type 2 is always used.
		if (flag==true) {	// アウト
			if (Common.RandRatio (50f)) {
				m_referee [referee_id].PlayAnimOut (0);
			} else {
				m_referee [referee_id].PlayAnimOut (1);
			}
		} else {			// フォースアウト
			m_referee [referee_id].PlayAnimOut (2);
		}
    }

	// 塁審アニメ：セーフジェスチャー。
	public void SetSafeAni (Base b, bool flag=false) {
		int referee_id = GetBaseReferee (b);

		m_referee [referee_id].SetTargetAngle (BallPark.GetBasePos2 (b));
		// flag defaults to false, so a call without it plays type 2.
		if (flag==true) {
			if (Common.RandRatio (50f)) {
				m_referee [referee_id].PlayAnimSafe (0);
			} else {
				m_referee [referee_id].PlayAnimSafe (1);
			}
		} else {
			m_referee [referee_id].PlayAnimSafe (2);
		}
    }
}
