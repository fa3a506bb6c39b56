/*
 * Drives the skill gauge and the power swing and pitch through real at-bats, and checks the gauge
 * value, sounds and UI text. The player's hits fill the gauge until the power swing button
 * appears; clicking it makes the next pitch a power hit that empties the gauge. An equipped item
 * raises every gauge gain, and overlapping AddGauge calls build on each other's targets.
 */
using UnityEngine;
using Xunit;

public class PowerTests : AtBatTestBase
{
    [Fact]
    public void HitsFillTheGaugeAndAPowerSwingSpendsItOnAHomeRun()
    {
        Start("btn1");
        AngerGaugeUI gauge = Toota.m_tootaUIMgr.m_skillGauegeUI;
        // The first 0.09 s hit fills the gauge to 20.
        Assert.Contains("SkillGauge/current: 20", Pitch(0.09f));
        Assert.Equal(20f, gauge.m_angerGauge_ValueNumber);
        for (int i = 1; i < 7; i++)
            Pitch(0.09f);
        // Seven hits in all bring the gauge to 200, which is full.
        Assert.Equal(200f, gauge.m_angerGauge_ValueNumber);
        Assert.Contains("HitterControl/PowerSwingButton: PowerSwingButton", WaitFor(() => Toota.m_tootaUIMgr.m_btn_PowerSwing.activeInHierarchy));
        // AddGauge lights the icon when the gauge is already full as it adds (it reads the value before the fill runs).
        Pitch(0.09f);
        Assert.Equal(200f, gauge.m_angerGauge_ValueNumber);
        Assert.True(gauge.m_powerIcon.activeSelf);
        WaitFor(() => Toota.m_tootaUIMgr.m_btn_PowerSwing.activeInHierarchy);

        int homeruns = Gm.m_homerunCount, jum = Gm.m_jum, combo = Gm.m_combo;
        // Clicking the button only sets the power flag. The pitch is then taken, and the power
        // swing still turns it into a home run.
        string shown = Run("click PowerSwingButton");
        Assert.Contains("[sound] Effect_MataButton", shown);
        Assert.True(Toota.m_bHitTypePower);
        shown = Pitch(-1f);
        Assert.Equal(0f, gauge.m_angerGauge_ValueNumber);
        foreach (string line in new[] { "[sound] Effect_MataHit", "[sound] Effect_MataBomb", "[sound] Effect_MataFinish", "[UI] TootaUIManager closed", "[UI] TootaUIManager opened" })
            Assert.Contains(line, shown);
        // The power button stays hidden for the rest of that at-bat once the gauge is spent.
        Assert.DoesNotContain("HitterControl/PowerSwingButton", shown);
        Assert.Equal(homeruns + 1, Gm.m_homerunCount);
        Assert.Equal(combo + 1, Gm.m_combo);
        // The score rises by at least the combo bonus, combo × 100, for this home run.
        Assert.True(Gm.m_jum >= jum + Gm.m_combo * 100);
        Assert.False(Toota.m_bHitTypePower);
    }

    // The computer only pitches to the player here; the power pitch is what a pitching player's full gauge would throw.
    [Fact]
    public void PowerPitchPlaysItsSoundAndCarriesItsEffect()
    {
        Start("btn1");
        WaitFor(() => Toota.nowState == GEnum.TOOTA_STATE.TS_PITCHING);
        // The flag is set while the pitch is being thrown, so that pitch plays the power sound and
        // carries an effect as a child of the ball.
        Toota.m_bPitTypePower = true;
        string shown = WaitFor(() => Toota.nowState == GEnum.TOOTA_STATE.TS_HITTING);
        Assert.Contains("[sound] Effect_MaguPitching", shown);
        Assert.DoesNotContain("[sound] Effect_Pitching", shown);
        Assert.Equal(1, Toota.m_tootaBallTrans.childCount);
        WaitFor(() => Toota.nowState == GEnum.TOOTA_STATE.TS_RESULT);
        Run("wait 0.02");
        // One step after the result, the effect child has been removed from the ball.
        Assert.Equal(0, Toota.m_tootaBallTrans.childCount);
    }

    [Fact]
    public void EquippedGaugeItemAddsItsBonusUpToTheFullGauge()
    {
        Boot();
        // Equip slot 4 * 5 + 4, which is 24, and inventory entry 4 are set between Boot and Play,
        // so the game starts with the item equipped.
        ClientData.EquipData[4 * 5 + 4] = 10;
        ClientData.InventoryData[4] = 4;
        Play("btn1");
        AngerGaugeUI gauge = Toota.m_tootaUIMgr.m_skillGauegeUI;
        Pitch(0.09f);
        // The same hit that gives 20 without the item gives 24 here.
        Assert.Equal(24f, gauge.m_angerGauge_ValueNumber);

        // A second change while the first still fills adds to where the first ends.
        gauge.AddGauge(50);
        Run("wait 0.04");
        gauge.AddGauge(50);
        Run("wait 0.3");
        // The asserted values fit a one-fifth bonus on each add: 20 becomes 24 and each 50 becomes
        // 60, so 24 + 60 + 60 = 144. The fill is 144 / 200 = 0.72.
        Assert.Equal(144f, gauge.m_angerGauge_ValueNumber);
        Assert.Equal(0.72f, gauge.m_skillGaugeSprite.fillAmount, 3);

        // Any add past 200 stops at a full gauge with a fill of 1.
        gauge.AddGauge(200);
        Assert.Contains("SkillGauge/current: 200", Run("wait 0.3"));
        Assert.Equal(200f, gauge.m_angerGauge_ValueNumber);
        Assert.Equal(1f, gauge.m_skillGaugeSprite.fillAmount);
    }
}
