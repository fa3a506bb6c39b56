/*
 * Turns a base referee toward a fixed point or keeps it facing a moving Transform. Init must run
 * before SetPosition or any turn, since those use the cached transform and Animator.
 * SetTargetAngle(Transform) only stores the target, and OnAnimatorIK does the tracking on each IK
 * pass. SetTargetAngle(Vector3) turns once and drops the target.
 */
using UnityEngine;



/*
 2017/09/06 塁審のアニメーションしてるやつ
 */

public class Referee : MonoBehaviour {

	// private変数
	Transform m_trans;
	Transform m_target;
	Vector3 m_position;
	float m_angle;

	Animator m_anim;			// アニメーター

	float m_lookAtWeight;		// 見る場所のウェイト
	
	// 初期化
	public void Init () {	

		m_trans = transform;
		m_anim = GetComponent<Animator>();
	}

	// ポジションのセット
	public void SetPosition (Vector3 pos) {
		m_trans.position = pos;
		m_position = pos;
	}


	// ボールの場所から向き設定
	public void SetBallAngle() {
		// A m_ballWho of 10 selects the hit ball; any other value indexes the fielder array.
		if (DefenceManager.GetInstance ().m_fielder.m_ballWho != 10) {	// フィールダー
			SetTargetAngle(DefenceManager.GetInstance().m_fielder.m_stFielder[DefenceManager.GetInstance().m_fielder.m_ballWho].fielderPrefab);
		}else{													// バッター
			SetTargetAngle(DefenceManager.GetInstance().m_hittingBall.m_ballObj);
		}
	}

	// ターゲットからの角度の設定
	public void SetTargetAngle (Transform target) {
		m_target = target;
	}

	// 位置のターゲットの設定
	public void SetTargetAngle (Vector3 target) {
		// With no target, OnAnimatorIK stops tracking and the referee keeps this angle.
		m_target = null;
		SetAngle(Common.Angle(target.x - m_position.x, target.z - m_position.z));
	}

	// IK
	void OnAnimatorIK(int layer) {
		if (m_target != null) {
			// Angle is taken from the stored m_position, not the live transform, so SetPosition
			// must be used to move the referee.
			int angle = (int)Common.Angle(m_target.position.x - m_position.x, m_target.position.z - m_position.z);

			float diff_angle = Common.DiffAngle (m_angle, angle);
			// Small moves are followed by head look-at only; the body turns once the target is
			// more than 45 degrees off.
			if (Mathf.Abs (diff_angle) > 45f) {
				SetAngle (angle);
			}

			m_anim.SetLookAtWeight(m_lookAtWeight);
			m_anim.SetLookAtPosition (m_target.position);
			// Weight rises 0.05 per pass and reaches 1 after 20 passes; SetAngle resets it to 0,
			// so the look-at fades in after every turn.
			m_lookAtWeight += 0.05f;
			if (m_lookAtWeight > 1) {
				m_lookAtWeight = 1;
			}
		}
	}

	// 角度を設定
	void SetAngle(float angle_) {
		m_lookAtWeight = 0f;
		m_angle = angle_;
		// Yaw is 90 minus the angle, e.g. an angle of 0 gives yaw 90, and 90 gives yaw 0.
		angle_ -= 90f;
		angle_ *= -1;
		m_trans.localRotation = Quaternion.Euler(new Vector3(0, angle_, 0));		
	}

	// ルックアットの設定
	public void SetLookAt (Transform target) {

	}
	// ちょい後ろに下がる
	public void MoveBack () {

	}

	// 塁審動作：基本動作
	public void PlayAnimIdle(){

	}

	// 塁審動作：フェアグッド
	public void PlayAnimFair(int type) {

	}

	// 塁審動作：セーフグッド
	public void PlayAnimSafe(int type) {

	}

	// 塁審動作：アウトグッド
	public void PlayAnimOut(int type) {

	}

	// 塁審動作：ストライク
	public void PlayAnimStrike(int type) {

	}

	// 塁審動作：三振
	public void PlayAnimKKK(int type) {

	}

	//---------------------------------------------------------------------------
	// update
	void FixedUpdate () {

	}


}
