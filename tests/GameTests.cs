/*
 * Plays whole at-bats through the menu and in-game buttons, then checks the text each step shows
 * and the state of the game singletons. AtBatTestBase builds Start, Play, WaitFor and Pitch on
 * Boot and Run. Each helper returns the text shown while it ran, so a test can join those results
 * and search them for sound, UI and label lines. Game time only moves in the 0.02 s steps of
 * WaitFor or in explicit waits. A test must call Start, or Boot then Play, before Pitch, because
 * Pitch reads the ball control of the running game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// A game started from its menu panel, and pitches played as a player would: the run repeats exactly.
public abstract class AtBatTestBase : GameTestBase
{
    /// <summary>
    /// Both properties call GetInstance on every access, so after Start they return the managers of
    /// the game that is running, not ones captured earlier.
    /// </summary>
    protected TootaManager Toota => TootaManager.GetInstance();
    protected GameManager Gm => GameManager.GetInstance();

    /// <summary>
    /// Boot's text comes first, so a search over the result covers the whole start-up.
    /// </summary>
    protected string Start(string panel)
    {
        return Boot() + Play(panel);
    }

    // From the menu: the mode's panel, its start button, and on to the first pitch awaited.
    protected string Play(string panel)
    {
        // Play returns only once a PlayManager exists, its rule is set and the pitcher is waiting,
        // so the first pitch has not been thrown yet.
        return Run("click " + panel, "click StartButton") + WaitFor(() => PlayManager.GetInstance() != null && PlayManager.GetInstance().m_nowRule != null && Toota.nowState == GEnum.TOOTA_STATE.TS_PITCHER_WAIT);
    }

    /// <summary>
    /// The condition is checked before every step, so an already-true condition returns an empty
    /// string without advancing time.
    /// </summary>
    protected string WaitFor(Func<bool> done, float seconds = 30f)
    {
        var shown = new StringBuilder();
        for (int frame = 0; !done(); frame++)
        {
            // The budget is seconds / 0.02 steps: the default 30 s allows 1500 waits, and the
            // assert fails on the 1501st check if the condition is still false.
            Assert.True(frame < seconds / 0.02f, "still waiting after " + seconds + " s");
            shown.Append(Run("wait 0.02"));
        }
        return shown.ToString();
    }

    // Swings once the pitched ball is lead seconds from the plate (lead < 0: lets it go by), then
    // plays on until the next pitch is awaited or the game is over.
    protected string Pitch(float lead)
    {
        // The ball control is read once, before the pitch, and the wait below then polls that same
        // object.
        TootaBallControl ball = Toota.m_tootaBallControl;
        // A positive remaining time means the ball is still on its way. With 0.02 s steps the
        // swing comes at the first step at or under lead: for lead 0.09, remaining times of 0.10
        // then 0.08 swing at 0.08. A negative lead waits only until the ball is in flight.
        string shown = WaitFor(() => Toota.nowState == GEnum.TOOTA_STATE.TS_HITTING && ball.GetRemainTime() > 0f && (lead < 0f || ball.GetRemainTime() <= lead));
        if (lead >= 0f)
            shown += Run("click SwingButton");
        // Ending on either state lets a caller loop over Pitch until GameResult without a final
        // pitch hanging.
        return shown + WaitFor(() => Toota.nowState == GEnum.TOOTA_STATE.TS_PITCHER_WAIT || PlayManager.GetInstance().m_state == PlayManager.State.GameResult);
    }
}

public class GameTests : AtBatTestBase
{
    [Fact]
    public void EachModeStartsFromItsPanelInTheBattingView()
    {
        // The array index is the expected m_iGameMode: btn1 is 0, btn2 is 1 and btn6 is 2. Only
        // mode 1 shows the time display instead of the out count.
        string[] panels = { "btn1", "btn2", "btn6" };
        for (int mode = 0; mode < panels.Length; mode++)
        {
            string shown = Start(panels[mode]);
            // Assert.Contains checks only that each line appears somewhere in the text, not the
            // order the lines came in.
            foreach (string line in new[] { "[UI] LoadingUI opened", "LoadingUI/progress", "[UI] TootaUIManager opened", "[UI] MenuUI closed", "[UI] LoadingUI closed", "HitterControl/SwingButton: SwingButton" })
                Assert.Contains(line, shown);
            PlayManager play = PlayManager.GetInstance();
            Assert.Equal(mode, play.m_iGameMode);
            Assert.Equal(PlayManager.State.HitterView, play.m_state);
            Assert.Same(Toota.m_tootaUIMgr, BaseSingleton<UIManager>.GetInstance().currentUI);
            Assert.NotNull(GameObject.Find("FenceNode"));
            Assert.Equal(mode == 1, Toota.m_tootaUIMgr.m_inGameTimeObj.activeSelf);
            Assert.Equal(mode != 1, Toota.m_tootaUIMgr.m_inGameOutObj.activeSelf);
        }
    }

    [Fact]
    public void TakeMissHitFoulAndHomeRunsInARow()
    {
        // In this mode a ball, a strike, a hit and a foul each raise m_gameCount by one, while the
        // home runs that follow leave it at 4.
        Start("btn1");
        Assert.Contains("ingame_text_ball", Pitch(-1f));
        Assert.Equal(1, Gm.m_ballCount);
        Assert.Contains("ingame_text_strike", Pitch(0.3f));
        Assert.Equal(1, Gm.m_strikeCount);

        // Each lead picks the outcome this run gives: 0.3 s is a miss, 0.13 s a foul and 0.09 s a
        // hit.
        string hit = Pitch(0.09f);
        Assert.Contains("[sound] Effect_HitPower", hit);
        Assert.True(Gm.m_distance > 0);
        Assert.Equal(Gm.m_distance, Gm.m_jum);
        Assert.Contains("ViewScore/score: + " + Gm.m_distance + " 点", hit);
        Assert.Equal(3, Gm.m_gameCount);

        int jum = Gm.m_jum;
        Assert.Contains("ingame_text_foul", Pitch(0.13f));
        Assert.Equal(4, Gm.m_gameCount);
        Assert.Equal(jum, Gm.m_jum);

        // Each home run adds its distance plus combo × 100. The first adds distance + 100 and the
        // second distance + 200, since the combo climbs from 1 to 2.
        for (int combo = 1; combo <= 2; combo++)
        {
            string homerun = Pitch(0.09f);
            Assert.Contains("ingame_text_homerun", homerun);
            Assert.Contains("ViewScore/score: + " + combo * 100 + " 点", homerun);
            Assert.Equal(combo, Gm.m_combo);
            Assert.Equal(jum + Gm.m_distance + combo * 100, Gm.m_jum);
            jum = Gm.m_jum;
        }
        Assert.Equal(4, Gm.m_gameCount);
        Assert.Equal(2, Gm.m_homerunCount);
    }

    [Fact]
    public void SpeedClockPausesWhileThePitcherWaitsAndEndsTheGame()
    {
        // In the time mode the clock stops while the pitcher waits: after 0.1 s its value is read,
        // and 0.3 s later it is unchanged.
        Start("btn2");
        Run("wait 0.1");
        float paused = Gm.m_time;
        Run("wait 0.3");
        Assert.Equal(GEnum.TOOTA_STATE.TS_PITCHER_WAIT, Toota.nowState);
        Assert.Equal(paused, Gm.m_time);

        string shown = Pitch(0.09f);
        Assert.True(Gm.m_time > paused);
        // The loop allows 40 taken pitches, so a game that never ends fails instead of running
        // forever.
        for (int i = 0; PlayManager.GetInstance().m_state != PlayManager.State.GameResult; i++)
        {
            Assert.True(i < 40, "no game over");
            shown += Pitch(-1f);
        }
        // The game ends on the clock, with the pitch count also past GAME_MAX. The clock label
        // runs from 40 down to 0, and the score goes into the time ranking only.
        Assert.True(Gm.m_time >= GameManager.TIME_MAX);
        Assert.True(Gm.m_gameCount > GameManager.GAME_MAX);
        Assert.Contains("Clock/time: 40", shown);
        Assert.Contains("Clock/time: 0", shown);
        Assert.True(Gm.m_jum > 0);
        Assert.Equal(Gm.m_jum, ClientData.TimeRankJum[0]);
        Assert.Equal(0, ClientData.RankJum[0]);
    }

    [Fact]
    public void NineBoardsStandAndABallThroughOneAddsItsPoints()
    {
        Start("btn6");
        // Six of the nine boards score 2 and three score 1.
        CheckTarget[] boards = UnityEngine.Object.FindObjectsOfType<CheckTarget>();
        Assert.Equal(9, boards.Length);
        Assert.Equal(6, boards.Count(b => b.m_iScore == 2));
        Assert.Equal(3, boards.Count(b => b.m_iScore == 1));

        Pitch(-1f);
        Pitch(-1f);
        // After two taken pitches, a 0.05 s swing sends the ball through a board, which adds 100
        // on top of the hit's distance.
        Assert.Contains("[log] Enter Ball", Pitch(0.05f));
        Assert.Equal(Gm.m_distance + 100, Gm.m_jum);
    }

    [Fact]
    public void TenCountedPitchesEndTheGameWithGoldRankingAndSave()
    {
        Start("btn1");
        // One hit gives the only points. The taken pitches after it add none, so the final score
        // is the jum read here.
        Pitch(0.09f);
        int jum = Gm.m_jum;
        string shown = "";
        for (int i = 0; PlayManager.GetInstance().m_state != PlayManager.State.GameResult; i++)
        {
            Assert.True(i < 40, "no game over");
            shown += Pitch(-1f);
        }
        Assert.Equal(GameManager.GAME_MAX, Gm.m_gameCount);
        Assert.True(Toota.m_tootaUIMgr.m_inGameResultObj.activeInHierarchy);
        Assert.Contains("Result/score: " + jum, shown);
        // Gold is the score divided by 10 in integer division: a score of 257 gives 25 gold.
        Assert.Contains("Result/gold: " + jum / 10, shown);
        Assert.Equal(jum / 10, ClientData.Gold);
        Assert.Equal(jum, ClientData.RankJum[0]);

        // Back at the menu the gold and the top mode-0 ranking still show the saved values, and a
        // fresh Boot shows the same gold.
        string menu = Run("click btn_ok");
        Assert.Contains("[UI] MenuUI opened", menu);
        Assert.Contains("Money/gold: " + jum / 10, menu);
        Assert.Contains("diagram/rank1: " + jum, Run("click btn1"));
        Assert.Contains("Money/gold: " + jum / 10, Boot());
    }

    [Fact]
    public void HomeRunReplayCirclesFourAnglesThenGivesTheCameraBack()
    {
        // Three 0.09 s swings come before the swing that starts the replay. The ball's aim point
        // is read before that swing, because each replay camera must face it.
        Start("btn1");
        for (int i = 0; i < 3; i++)
            Pitch(0.09f);
        IngameEffect replay = IngameEffect.GetInstance();
        Transform cam = Toota.m_mainCamTrans;
        Vector3 look = Toota.m_tootaBallControl.m_StrikeCenterPosition;
        WaitFor(() => Toota.nowState == GEnum.TOOTA_STATE.TS_HITTING && Toota.m_tootaBallControl.GetRemainTime() <= 0.09f);
        Run("click SwingButton");
        WaitFor(replay.IsReplaying);

        string shown = "";
        var angles = new List<IngameEffect.HOMERUNEFFECTCAMERA>();
        var poses = new List<Vector3>();
        // A new entry starts whenever the camera angle changes, and its position is overwritten
        // every step. Each pose therefore ends as the last position held in that angle.
        while (replay.IsReplaying())
        {
            IngameEffect.HOMERUNEFFECTCAMERA angle = replay.GetCameraType();
            if (angles.Count == 0 || angles[angles.Count - 1] != angle)
            {
                angles.Add(angle);
                poses.Add(cam.position);
            }
            poses[poses.Count - 1] = cam.position;
            // A dot product above 0.9998 keeps the camera within about 1.15° of the aim point.
            // Only the NONE angle, before the circling starts, is exempt.
            Assert.True(Vector3.Dot(cam.forward, (look - cam.position).normalized) > 0.9998f || angle == IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NONE);
            shown += Run("wait 0.02");
        }
        Assert.Equal(new[] { "NONE", "EAST", "NORTH", "WEST", "SOUTH" }, angles.Select(a => a.ToString().Replace("HOMERUNEFFECTCAMERA_", "")));
        Vector3[] expected = { new Vector3(2.5f, 0.55f, -3f), new Vector3(2.5f, 1.5f, 3f), new Vector3(-2.5f, 0.55f, 3f), new Vector3(0f, 0.5f, -4f) };
        // poses[0] belongs to NONE, so expected[i] is compared with poses[i + 1]: EAST, NORTH,
        // WEST, SOUTH.
        for (int i = 0; i < expected.Length; i++)
            Assert.True(Vector3.Distance(expected[i], poses[i + 1]) < 0.001f, angles[i + 1] + " at " + poses[i + 1]);
        // Splitting on the swing sound leaves one more piece than there are sounds, so 4 means one
        // swing sound per replay angle.
        Assert.Equal(4, shown.Split("[sound] Effect_Swing").Length - 1);
        Assert.Contains("[sound] Effect_HitHomerunFull", shown);

        Assert.Equal(IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NONE, replay.GetCameraType());
        Assert.Equal(PlayManager.State.DefenseView, PlayManager.GetInstance().m_state);
        Assert.False(Toota.m_tootaBallTrans.gameObject.activeSelf);
        Assert.Equal(Ball.FENCERELSULT.HomeRun, Toota.m_defenceMgr.m_hittingBall.m_ballCheckResult);
        // 0.1 s after the replay, the camera has moved more than 1 unit from the SOUTH pose, which
        // shows the field view has taken it back.
        Run("wait 0.1");
        Assert.True(Vector3.Distance(expected[3], cam.position) > 1f);
    }

    // Ball.cs: Fence_check numbers the segments from 0, so a ball over the first one is judged there;
    // the fence runs back to the right foul line, so the mirrored ball goes over its last segment.
    [Fact]
    public void BallOverTheFirstOrLastFenceSegmentIsJudged()
    {
        Start("btn1");
        Ball ball = Toota.m_defenceMgr.m_hittingBall;
        // Segment i runs from point i to point i + 1, so the last segment index is two less than
        // the number of points.
        int last = BallPark.m_fencePoint.Length - 2;
        // Angles 170 and 10 mirror each other around 90, so the two balls clear the fence at its
        // two ends.
        foreach ((float angle, int segment) in new[] { (170f, 0), (10f, last) })
        {
            ball.SetBall(angle, 30f, 25f, new Vector3(0f, 1f, 0f), true, true);
            Assert.Equal(Ball.FENCERELSULT.FoulOver, ball.m_ballCheckResult);
            Vector3 over = ball.m_position[ball.m_fenceOverFrame];
            // Fence_check reports a crossing between two frames as 100 plus the segment index, so
            // 100 is subtracted here. The previous frame and the over frame bracket the crossing.
            Assert.Equal(segment, BallPark.Fence_check(ball.m_position[ball.m_fenceOverFrame - 1], over) - 100);
            float x0 = BallPark.m_fencePoint[segment].x, x1 = BallPark.m_fencePoint[segment + 1].x;
            // The crossing's x must lie between the segment's end points, whichever way round they
            // run.
            Assert.InRange(over.x, Math.Min(x0, x1), Math.Max(x0, x1));
        }
    }

    [Fact]
    public void FieldCameraTurnsTheShortWayAcross180Degrees()
    {
        Start("btn1");
        FieldViewCameraControl cam = Toota.m_defenceMgr.m_fieldViewCameraCtl;
        // The camera starts at yaw 170.
        cam.SetCamera(Vector3.zero, new Vector3(0f, 170f, 0f), 45);
        // The target's yaw is -60 (300): halfway the short way round is 235, the long way 55.
        cam.RotateTarget(new Vector3(-0.866f, 0f, 0.5f), 0.5f);
        // The yaw is compared to one decimal place, so the 0.866 direction is close enough to give
        // 235.
        Assert.Equal(235f, cam.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void FoulLinesLieAt45And135Degrees()
    {
        Start("btn1");
        Ball ball = Toota.m_defenceMgr.m_hittingBall;
        // The angles sit 1° either side of each foul line. Only those below 45 or above 135 are
        // foul, and each of these balls bounces.
        foreach (float angle in new[] { 44f, 46f, 134f, 136f })
        {
            ball.SetBall(angle, 20f, 25f, new Vector3(0f, 1f, 0f), true, true);
            Assert.Equal(angle < 45f || angle > 135f, ball.m_bFoulAngle);
            Assert.True(ball.m_bBound);
        }
    }

    [Fact]
    public void CountedPitchResetsTheCombo()
    {
        Start("btn1");
        // Two home runs score 100 + 200 = 300, since the combo reaches 2.
        Gm.AddHomeRun();
        Gm.AddHomeRun();
        Assert.Equal(300, Gm.m_jum);
        Pitch(-1f);
        Assert.Equal(0, Gm.m_combo);
        // The counted pitch reset the combo, so this home run is combo 1 and adds 100, giving 400.
        Gm.AddHomeRun();
        Assert.Equal(400, Gm.m_jum);
    }

    [Fact]
    public void TargetGameOverScoresIntoTheTargetRankingOnly()
    {
        Start("btn6");
        Gm.m_jum = 400;
        Gm.MakeGameOver();
        // Only the top slot of the target ranking holds the score. The other two rankings stay all
        // zeros, like fresh arrays of RANK_MAX.
        Assert.Equal(new[] { 400, 0, 0, 0, 0 }, ClientData.TargetRankJum);
        Assert.Equal(new int[ClientData.RANK_MAX], ClientData.RankJum);
        Assert.Equal(new int[ClientData.RANK_MAX], ClientData.TimeRankJum);
    }
}
