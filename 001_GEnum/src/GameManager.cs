/*
 * Holds the state of one baseball match and of the point run layered on it, as a singleton reached
 * through GetInstance. m_rotationCount counts half-innings: its parity picks the batting and
 * fielding side, it indexes the runs in m_score, and shifted right by one it gives the inning.
 * Strikes, balls and fouls all pass through AddGameCount, while home runs and hit distance feed
 * the point total through AddJum. MakeGameOver turns that total into gold and saves it to
 * ClientData according to the game mode. SetPlayTeam sets m_rotationCount back to zero, so
 * SetGameInning has to be called after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : JSingleton<GameManager>
{
    /// <summary>
    /// Run lead that ends the game as a called game; it is checked in IsEndGameAtAddScore and in
    /// IsEndGameAtRotation.
    /// </summary>
    public static readonly int CALLEDGAME_SCORE = 100;
    /// <summary>
    /// Outs per half-inning; IsControllPlayer compares against OUT_MAX - 1, which is two outs.
    /// </summary>
    public static readonly int OUT_MAX = 3;
    public static readonly int GAME_MAX = 10;
    /// <summary>
    /// Shown on the outs display by RestartGameScore in modes other than Normal and Challenge.
    /// </summary>
    public static readonly int TIME_MAX = 45;

    public int m_ballCount;
    public int m_outCount;
    public int m_strikeCount;

	/// <summary>
	/// Pitches taken in the current point run; AddGameCount raises it once per strike, ball or
	/// foul, and in Normal and Challenge modes the outs display shows this value.
	/// </summary>
	public int m_gameCount = 0;

    /// <summary>
    /// Both arrays are indexed by a side's HOMEAWAY value; batter indices run from 0 to 8 and wrap
    /// in AddBatterIdx.
    /// </summary>
    public int[] m_pitcherIndex = new int[2];
    public int[] m_currentBatterIndex = new int[2];
    /// <summary>
    /// SetPlayTeam puts the away team in index 0 and the home team in index 1.
    /// </summary>
    public TeamData[] m_team = new TeamData[2];
    /// <summary>
    /// Runs per half-inning, indexed by m_rotationCount: even slots are away at-bats and odd slots
    /// are home at-bats, so the 24 slots cover twelve innings. GetTeamScore clamps its reads at
    /// slot 23.
    /// </summary>
    public int[] m_score = new int[24];

    /// <summary>
    /// Point total of the current run; m_hiJum starts from the best saved rank and follows m_jum
    /// upward in AddJum.
    /// </summary>
    public int m_jum;
    public int m_hiJum;
    public int m_homerunCount;
    public int m_distance;
    public int m_hiDistance;
    public int m_gold;
    /// <summary>
    /// Home runs in an unbroken streak; any pitch counted by AddGameCount sets it back to zero.
    /// </summary>
    public int m_combo;
    /// <summary>
    /// CheckPower counts pitch results here in a cycle of three, and the skill gauge resets on
    /// every third result.
    /// </summary>
    public int m_power;
    public float m_time;
    public float m_timecount;
    public bool m_timepause;
    public GEnum.STADIUM m_stadium;

    public int m_rotationCount;
    public GEnum.INNING m_endInning;
    public GEnum.INNING m_startInning;
    public bool m_bOverTime;
    public GEnum.HOMEAWAY m_myHomeAway;

    //表示用
    public int runnerNum;
    public int[] runnerBase;

    /// <summary>
    /// A value of 0 gives the player the pitcher from the final inning on, and 2 gives it from two
    /// outs on; any other value never hands over the pitcher (see IsControllPlayer).
    /// </summary>
    public int m_controlPitcherType;


    //交代処理
    //交代は終了時にリストで渡す。終了時に整合性チェック後、有効であればインデックスを更新する。
    //投手交代
    public struct stExchangePitcher
    {
        public byte index; //交代先インデックス
        public byte startBaseRunnerCnt; //交代前塁上走者数
        public ushort[] startScore;     //交代前得点
    }

    /// <summary>
    /// One list per side, indexed by HOMEAWAY; ExchangePitcher and ExchangeHitter append to them.
    /// </summary>
    public List<stExchangePitcher>[] m_exChangePitcherList
        = new List<stExchangePitcher>[2];

    //打順交代
    public struct stExchangeHitter
    {
        public byte src;
        public byte dst;
    }

    public List<stExchangeHitter>[] m_exChangeHitterList
        = new List<stExchangeHitter>[2];


    //p選手位置チェンジ
    public GEnum.DEFENCEFORMATION[] m_defenceFormation = new GEnum.DEFENCEFORMATION[2];

    /// <summary>
    /// One flag per batting-order slot from 0 to 8; true means the player controls that batter.
    /// </summary>
    public bool[] m_arrSelectPlayer = new bool[9];

    public static GameManager GetInstance()
    {
        return JSingleton<GameManager>.ins;
    }

    //-------------------------------------
    // Set team
    //-------------------------------------
    public void SetPlayTeam(TeamData awayTeam, TeamData homeTeam)
    {
        // Fresh arrays drop the previous match's runs, pitchers and batting positions, and the
        // rotation goes back to the first away half.
        m_pitcherIndex = new int[2];
        m_currentBatterIndex = new int[2];
        m_score = new int[24];
        m_outCount = 0;
        m_rotationCount = 0;
        InitBallCount();
        InitGameScore();
        m_bOverTime = false;
        // A null team leaves the previous entry in m_team in place.
        if (awayTeam != null)
        {
            m_team[0] = awayTeam;
        }
        if (homeTeam != null)
        {
            m_team[1] = homeTeam;
        }

        m_pitcherIndex[0] = 0;
        m_pitcherIndex[1] = 0;

    }

    public void SetControlPitcher(int type)
    {
        m_controlPitcherType = type;

    }

    public void SetGameInning(int playInning)
    {
        m_endInning = GEnum.INNING.INNING_9;
        // The start inning is playInning innings before the end inning, and the rotation is set to
        // the away half of that inning, with innings counted from 1. If INNING values equal their
        // numbers, playInning 2 gives start 7 and rotation 12, which is also the slot where
        // ScoreboardUI begins reading m_score.
        m_startInning = (GEnum.INNING)((int)m_endInning - playInning);
        m_rotationCount = ((((int)m_startInning) - 1) * 2);

    }

    public void SetControlPlayer(bool[] arr)
    {
        m_arrSelectPlayer = arr;
    }

    //-------------------------------------
    // カウントの初期化
    //-------------------------------------
    public void InitBallCount()
    {
        m_ballCount = 0;
        m_strikeCount = 0;
    }
    //-------------------------------------
    // ゲームスコアを初期化
    //-------------------------------------
    public void InitGameScore()
    {

        m_jum = 0;
        // The high score starts from the best saved rank, while the distance best starts at zero
        // on every run.
        m_hiJum = ClientData.RankJum[0];
        m_homerunCount = 0;
        m_distance = 0;
        m_hiDistance = 0;
        m_gameCount = 0;
        m_gold = 0;
        m_combo = 0;
        m_power = 0;
        m_time = 0f;
        m_timecount = 0f;
        m_timepause = false;

        // This needs TootaManager and its UI manager to exist, because the in-game info panel is
        // refreshed from these reset values.
        TootaManager.GetInstance().m_tootaUIMgr.m_ingameStateInfo.SetGameInfo();
    }
    //-------------------------------------
    // ゲームスコアを再始動
    //-------------------------------------
    public void RestartGameScore()
    {

        // Resets the same point-run fields as InitGameScore, plus the ball count and the skill
        // gauge, but leaves outs, m_rotationCount and m_score unchanged.
        m_jum = 0;
        m_hiJum = ClientData.RankJum[0];
        m_homerunCount = 0;
        m_distance = 0;
        m_hiDistance = 0;
        m_gameCount = 0;
        m_gold = 0;
        m_combo = 0;
        m_power = 0;
        m_time = 0f;
        m_timecount = 0f;
        m_timepause = false;
        InitBallCount();
        TootaManager.GetInstance().m_tootaUIMgr.m_skillGauegeUI.InitGauge();

        TootaManager.GetInstance().m_tootaUIMgr.m_ingameStateInfo.SetGameInfo();
        //アウトカウント表示
        if(PlayManager.GetInstance().m_iGameMode==(int)GEnum.GameMode.Normal || PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Challenge)
        {
            // m_gameCount was just set to 0, so Normal and Challenge modes show zero pitches here,
            // while other modes show TIME_MAX.
            TootaManager.GetInstance().m_tootaUIMgr.m_inGameOut.SetOutCount(GameManager.GetInstance().m_gameCount);
        }
        else
        {
            TootaManager.GetInstance().m_tootaUIMgr.m_inGameOut.SetOutCount(TIME_MAX);
        }
         
        
    }

    public void SaveRunnerState()
    {
      
    }

    //-------------------------------------
    // ストライクカウント
    //-------------------------------------
    public void AddStrike()
    {
        // Every strike counts as a pitch, which ends any home-run combo, and it also advances the
        // power cycle.
        AddGameCount();
        CheckPower();

        // m_strikeCount is not raised in this method, so this branch depends on the value already
        // stored; more than two means strike three. The flag asks TootaManager to move to the next
        // batter, and AddOut clears the count.
        if (m_strikeCount > 2)
        {
            TootaManager.GetInstance().m_bCallAddBatterIndex = true;
            AddOut();
            PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_OUT);
        }
        else
        {
            PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_STRIKE);
        }
    }
    //-------------------------------------
    // ボールカウント
    //-------------------------------------
    public void AddBall()
    {
        AddGameCount();
        CheckPower();
        PlayManager.GetInstance().SetJudgMent(GEnum.JUDGMENTTYPE.TYPE_BALL);
    }
    //-------------------------------------
    // アウトカウント
    //-------------------------------------
    public void AddOut()
    {
        // Outs carry over between batters; only AddRotation and SetPlayTeam set them back to zero.
        m_outCount++;
        InitBallCount();
    }
    //-------------------------------------
    // ゲームカウント
    //-------------------------------------
    public void AddGameCount()
    {
        m_gameCount++;
        // Clearing the combo here is what limits AddHomeRun's growing bonus to home runs hit back
        // to back.
        m_combo = 0;
        if (PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Normal || PlayManager.GetInstance().m_iGameMode == (int)GEnum.GameMode.Challenge)
        {
            TootaManager.GetInstance().m_tootaUIMgr.m_inGameOut.SetOutCount(m_gameCount);
        }
    }
    //-------------------------------------
    // ゲームオーバー処理
    //-------------------------------------
    public void MakeGameOver()
    {
        TootaManager.GetInstance().m_tootaBallControl.InitBall(true);
        TootaManager.GetInstance().m_pitcherControl.Init_Ani();
        TootaManager.GetInstance().m_bHitTypePower = false;
        TootaManager.GetInstance().m_bPitTypePower = false;
        // Gold is a tenth of the points with integer division; for example, 1234 points give 123
        // gold.
        m_gold = m_jum / 10;
        // The result screen is set up before the gold and the score are written to ClientData.
        TootaManager.GetInstance().m_tootaUIMgr.m_inGameResult.SetResult();
        PlayManager.GetInstance().SetState(PlayManager.State.GameResult);
        ClientData.Gold += m_gold;

        // Normal mode stores the score with SetJum, Redo with SetTimeJum, and every other mode
        // with SetTargetJum; SaveGame then persists all of it, including the added gold.
        switch (PlayManager.GetInstance().m_iGameMode)
        {
            case (int)GEnum.GameMode.Normal:
                ClientData.SetJum(m_jum);
                break;
            case (int)GEnum.GameMode.Redo:
                ClientData.SetTimeJum(m_jum);
                break;
            default:
                ClientData.SetTargetJum(m_jum);
                break;
        }

        ClientData.SaveGame();

    }
    //-------------------------------------
    // パワー確認
    //-------------------------------------
    public void CheckPower()
    {
        // The first and second calls raise m_power to 1 and 2; the third reaches 3, resets the
        // skill gauge and starts the cycle again at 0.
        m_power++;
        if (m_power > 2)
        {
            TootaManager.GetInstance().m_tootaUIMgr.m_skillGauegeUI.InitGauge();
            m_power = 0;
        }
    }
    //-------------------------------------
    // ポイント加算
    //-------------------------------------
    public void AddJum(int jjum)
    {
        // Raises the run's best as soon as the total passes it, and shows the points just gained
        // through the defence UI.
        m_jum += jjum;

        if (m_jum > m_hiJum)
        {
            m_hiJum = m_jum;
        }

        DefenceManager.GetInstance().m_defenceUI.ViewTrainJumUI(true, jjum);


    }
    //-------------------------------------
    // ホームランカウント
    //-------------------------------------
    public void AddHomeRun()
    {
        m_homerunCount++;
        m_combo++;
        // Each home run in a streak is worth 100 times its place in the streak: three in a row
        // give 100, 200 and 300, or 600 in all.
        AddJum(m_combo * 100);
    }
    //-------------------------------------
    // 距離加算
    //-------------------------------------
    public void SetDistance(float distance)
    {
        // The cast truncates, so 123.9 becomes 123; that figure updates the distance best and is
        // also added as points.
        m_distance = (int)distance;

        if (m_distance > m_hiDistance)
        {
            m_hiDistance = m_distance;
        }

        AddJum(m_distance);
    }
    //-------------------------------------
    // ヒッターポジションチェンジ
    //-------------------------------------
    public GEnum.HITTERPOSITION GetHitterPosition()
    {
        // Both position getters return RIGHT whatever the game state.
        return GEnum.HITTERPOSITION.RIGHT;
    }
    public GEnum.HITTERPOSITION GetNowHitterPosition()
    {
        return GEnum.HITTERPOSITION.RIGHT;
    }

    //-------------------------------------
    // 現在のバッターインデックスを取得する
    //-------------------------------------
    public int GetNowHitterIndex()
    {
        // Reads the batting-order slot of the side at bat, which the parity of m_rotationCount
        // selects.
        return m_currentBatterIndex[(int)GetHomeAwayAttack()];
    }

    //-------------------------------------
    // プレイヤーを操作するかどうかの判定
    //-------------------------------------
    public bool IsControllPlayer()
    {
        if (GetHomeAwayAttack() == m_myHomeAway)
        {
            // While the player's side is batting, the current batter's flag in m_arrSelectPlayer
            // decides.
            return m_arrSelectPlayer[m_currentBatterIndex[(int)GetHomeAwayAttack()]];
        }
        else if (GetHomeAwayDefence() == m_myHomeAway)
        {

            if (m_controlPitcherType == 0)
            {
                // GetNowInning is zero-based, so with m_endInning at 9 this holds from rotation 16
                // on, which is the top of the ninth when innings are counted from 1.
                if ((int)m_endInning - 1 <= GetNowInning())
                {
                    return true;
                }
            }
            else if (m_controlPitcherType == 2)
            {
                if (m_outCount >= OUT_MAX - 1)
                {
                    return true;
                }
            }


        }
        // Also returned when neither side matches m_myHomeAway, or when the pitcher type is
        // neither 0 nor 2.
        return false;
    }

    //-------------------------------------
    // ファウルカウント
    //-------------------------------------
    public void AddFoul()
    {
        AddGameCount();
    }
    //-------------------------------------
    // ローテーションカウント
    //-------------------------------------
    public void AddRotation()
    {
        // Moving to the next half-inning flips the batting side and the m_score slot that AddScore
        // writes to, and the new half starts with no outs and no count.
        m_rotationCount++;
        m_outCount = 0;
        InitBallCount();
    }
    //-------------------------------------
    // バッターインデックスを進める
    //-------------------------------------
    public void AddBatterIdx()
    {
        // Wraps after the ninth batter: slot 8 becomes 9, which is past 8, so it goes back to 0.
        // It advances whichever side is batting now, so calling it after AddRotation moves the
        // other team's order.
        if (++m_currentBatterIndex[(int)GetHomeAwayAttack()] > 8)
        {
            m_currentBatterIndex[(int)GetHomeAwayAttack()] = 0;
        }

        InitBallCount();
    }
    //-------------------------------------
    // スコア加算
    //-------------------------------------
    public void AddScore(int sc = 1)
    {
        // Adds runs to the current half-inning's slot; m_rotationCount must stay within the 24
        // slots.
        m_score[m_rotationCount] += sc;
    }
    //-------------------------------------
    // 得点計算
    //-------------------------------------
    public int GetTeamScore(GEnum.HOMEAWAY homeAway)
    {
        int score = 0;
        // Sums one side's slots from the first half-inning up to the current one: for the side at
        // index 1 with m_rotationCount 5, it adds slots 1, 3 and 5.
        int index = m_rotationCount;
        if (index > 23) index = 23;

        for (int i = (int)homeAway; i <= index; i += 2)
        {
            score += m_score[i];
        }
        return score;
    }
    public int GetTeamScore(int homeAway)
    {
        return GetTeamScore((GEnum.HOMEAWAY)homeAway);
    }
    //-------------------------------------
    // 得点計算
    //-------------------------------------
    public int GetTeamScore(GEnum.HOMEAWAY homeAway, int rotationCount_)
    {
        // Same sum, but only up to the given half-inning (capped at slot 23), which gives the
        // totals as they stood at that earlier point.
        int score = 0;
        int index = rotationCount_;
        if (index > 23) index = 23;


        for (int i = (int)homeAway; i <= index; i += 2)
        {
            score += m_score[i];
        }
        return score;
    }

    //-------------------------------------
    // 守備側確認
    //-------------------------------------
    public GEnum.HOMEAWAY GetHomeAwayDefence()
    {
        if ((m_rotationCount & 1) == 0)
        {
            //偶数のときはHOME
            return GEnum.HOMEAWAY.HOME;
        }
        else
        {
            //奇数のときはAWAY
            return GEnum.HOMEAWAY.AWAY;
        }

    }

    //-------------------------------------
    // 攻撃側確認
    //-------------------------------------
    public GEnum.HOMEAWAY GetHomeAwayAttack()
    {
        if ((m_rotationCount & 1) == 0)
        {
            //偶数のときはAWAY
            return GEnum.HOMEAWAY.AWAY;
        }
        else
        {
            //奇数のときはHOME
            return GEnum.HOMEAWAY.HOME;
        }
    }

    public TeamData GetHomeTeam()
    {
        return m_team[(int)GEnum.HOMEAWAY.HOME];
    }

    public TeamData GetAwayTeam()
    {
        return m_team[(int)GEnum.HOMEAWAY.AWAY];
    }

    public TeamData GetDefenceTeam()
    {
        return m_team[(int)GetHomeAwayDefence()];
    }

    public TeamData GetAttackTeam()
    {
        return m_team[(int)GetHomeAwayAttack()];
    }

    public int GetNowInning()
    {
        // Zero-based: rotations 0 and 1 give inning 0, and rotations 16 and 17 give inning 8.
        return m_rotationCount >> 1;
    }

    //コールドゲーム処理
    public bool IsEndGameAtAddScore()
    {
        return IsEndGameAtAddScore(GetTeamScore(GEnum.HOMEAWAY.AWAY), GetTeamScore(GEnum.HOMEAWAY.HOME));
    }
    public bool IsEndGameAtAddScore(int awayScore, int homeScore)
    {

        // Only a home at-bat can end the game here. From the home half of the final inning on
        // (rotation 17 when m_endInning is 9), any home lead ends it at once; before that, only a
        // home lead of CALLEDGAME_SCORE or more does.
        if (GetHomeAwayAttack() == GEnum.HOMEAWAY.HOME)
        {
            if (m_rotationCount >= ((int)m_endInning) * 2 - 1)
            {
                //ホームが勝ったなら終了
                if (GetTeamScore(GEnum.HOMEAWAY.AWAY) < GetTeamScore(GEnum.HOMEAWAY.HOME))
                {
                    return true;
                }


            }
            else if (GetTeamScore(GEnum.HOMEAWAY.AWAY) <= (GetTeamScore(GEnum.HOMEAWAY.HOME) - (GameManager.CALLEDGAME_SCORE)))
            {
                return true;
            }

        }


        return false;
    }

    //回終了処理
    public bool IsEndGameAtRotation()
    {

        //延長
        if (m_bOverTime)
        {
            // Overtime stops four rotations past the end of regulation, for example at rotation 22
            // when m_endInning is 9.
            int rot = 24;
            rot = (int)m_endInning * 2 + 4;//延長４回
            // Once that cap is reached, every score ends the game, ties included. Before the cap,
            // the game ends at an even rotation past regulation if the scores differ, and from the
            // home half of the last inning on whenever the home side leads.
            if (m_rotationCount >= rot)
            {
                //n回の裏
                if (GetTeamScore(GEnum.HOMEAWAY.AWAY) > GetTeamScore(GEnum.HOMEAWAY.HOME))
                {
                    //アウェイが勝ったなら終了
                    return true;
                }
                else if (GetTeamScore(GEnum.HOMEAWAY.AWAY) < GetTeamScore(GEnum.HOMEAWAY.HOME))
                {
                    //ホームが勝ったなら終了
                    return true;
                }
                else
                {
                    //引き分けなら終了
                    return true;
                }

            }
            else if (m_rotationCount >= (int)m_endInning * 2 && m_rotationCount % 2 == 0)
            {
                //n回の表終了
                if (GetTeamScore(GEnum.HOMEAWAY.AWAY) > GetTeamScore(GEnum.HOMEAWAY.HOME))
                {
                    //アウェイが勝ったなら終了
                    return true;
                }
                else if (GetTeamScore(GEnum.HOMEAWAY.AWAY) < GetTeamScore(GEnum.HOMEAWAY.HOME))
                {
                    //ホームが勝ったなら終了
                    return true;
                }
            }
            else if (m_rotationCount >= ((int)m_endInning) * 2 - 1 && GetTeamScore(GEnum.HOMEAWAY.AWAY) < GetTeamScore(GEnum.HOMEAWAY.HOME))
            {
                //ホームが勝ったなら終了
                return true;
            }
        }
        //通常
        else
        {
            // Without overtime, reaching rotation endInning*2 (18 for a value of 9) ends the game
            // whatever the score, so a tie stands; from rotation 17 on, a home lead already ends
            // it.
            if (m_rotationCount >= (int)m_endInning * 2)
            {
                //n回の裏
                if (GetTeamScore(GEnum.HOMEAWAY.AWAY) > GetTeamScore(GEnum.HOMEAWAY.HOME))
                {
                    //アウェイが勝ったなら終了
                    return true;
                }
                else if (GetTeamScore(GEnum.HOMEAWAY.AWAY) < GetTeamScore(GEnum.HOMEAWAY.HOME))
                {
                    //ホームが勝ったなら終了
                    return true;
                }
                else
                {
                    //引き分けなら終了
                    return true;
                }
            }
            else if (m_rotationCount >= (int)m_endInning * 2 - 1 && GetTeamScore(GEnum.HOMEAWAY.AWAY) < GetTeamScore(GEnum.HOMEAWAY.HOME))
            {
                //ホームが勝ったなら終了
                return true;
            }
        }

        //コールド引き分け無し
        if (m_rotationCount % 2 == 0)
        {
            //アウェイの表終了時にスコア差が大きいなら
            if (Mathf.Abs(GetTeamScore(GEnum.HOMEAWAY.AWAY) - GetTeamScore(GEnum.HOMEAWAY.HOME)) >= GameManager.CALLEDGAME_SCORE)
            {
                // This check runs on even rotations whether or not overtime is on: a lead of
                // CALLEDGAME_SCORE for either side ends the game, so a called game can never end
                // tied.
                return true;
            }
        }

        return false;
    }

    //交代登録
    //投手交代
    public void ExchangePitcher(GEnum.HOMEAWAY homeAway, int dst, int baseRunnerCount)
    {
        var exChangeInfo = new stExchangePitcher();
        exChangeInfo.index = (byte)dst;
        exChangeInfo.startBaseRunnerCnt = (byte)baseRunnerCount;
        exChangeInfo.startScore = new ushort[2];
        // Snapshots both sides' totals at the moment of the change, cast to ushort; ((int)homeAway
        // + 1) % 2 picks the other side, so 0 gives 1 and 1 gives 0.
        exChangeInfo.startScore[(int)homeAway] = (ushort)GetTeamScore(homeAway);
        exChangeInfo.startScore[((int)homeAway + 1) % 2] = (ushort)GetTeamScore(((int)homeAway + 1) % 2);

        m_exChangePitcherList[(int)homeAway].Add(exChangeInfo);

        // The new pitcher takes over at once, while the recorded entry keeps the runner count and
        // the score as they were at the change.
        m_pitcherIndex[(int)homeAway] = dst;
    }
    //打撃交代
    public void ExchangeHitter(GEnum.HOMEAWAY homeAway, int src, int dst)
    {
        var exChangeInfo = new stExchangeHitter();
        exChangeInfo.src = (byte)src;
        exChangeInfo.dst = (byte)dst;

        // Only records the swap of slots src and dst; the batting order itself is not changed
        // here.
        m_exChangeHitterList[(int)homeAway].Add(exChangeInfo);
    }

    //パラメータ取得
    public float GetRunnerSpeed(TeamData team, int idx)
    {
        // Team and index are not read: every runner gets 7, every batter 6.5 and every fielder 6,
        // each scaled by Common.t.
        float spd = 7;//基礎ベース０段階(１DD)+スピード0段階分(0.5DD)+補正5段階(2.5DD)
        return spd * Common.t;
    }
    public float GetHitterSpeed(TeamData team, int idx)
    {
        float spd = 6.5f;//基礎ベース０段階(１DD)+スピード0段階分(0.5DD)+補正4段階(2DD)
        return spd * Common.t;
    }


    public float GetFielderSpeed(TeamData team, int idx)
    {
        float spd = 6;//スピード０段階(0.5DD)+補正7段階(3.5DD)
        return spd * Common.t;
    }
    //捕球待機フレーム数
    public int GetFielderWaitFrame(int p)
    {
        // These return fixed values whatever the arguments: one frame of wait, a lead of 3.0 and a
        // throw angle of 15.
        return (1);
    }

    public float GetRunnerLeadDis(TeamData team, int idx)
    {
        return (3.0f);
    }

    public int GetThrowAngleY(TeamData team, int idx, int p)
    {
        float ret = 15.0f;//補正値あればここで
        return (int)ret;
    }

}
