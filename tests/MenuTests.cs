/*
 * Drives the main menu through the host's text commands (click, key, wait) and checks the results
 * in the UI tree and in ClientData's static fields. Each test starts from GameTestBase's fresh
 * save folder and engine state, and every test but the ranking one calls Boot first. Save round
 * trips follow one pattern: set the values, save or leave the screen that saves, scramble memory
 * with Forget, then Boot again. An assertion on a saved value therefore passes only when that
 * value comes back from disk.
 */
using UnityEngine;
using Xunit;

// The main menu (MenuUI) driven as a player would: clicks, keys and waits through the host.
public class MenuTests : GameTestBase
{
    /// <summary>
    /// Resolves a path below MenuUI with Transform.Find, which returns null at the first missing
    /// name. A mistyped path therefore throws a NullReferenceException in these helpers rather than
    /// failing an assertion.
    /// </summary>
    static Transform Menu(string path) => BaseSingleton<UIManager>.GetInstance().uiparent.Find("MenuUI/" + path);
    static bool Shown(string path) => Menu(path).gameObject.activeInHierarchy;
    static string Text(string path) => Menu(path).GetComponent<UILabel>().text;
    static string Sprite(string path) => Menu(path).GetComponent<UISprite>().spriteName;
    static float Fill(string path) => Menu(path).GetComponent<UISprite>().fillAmount;

    /// <summary>
    /// Path prefixes for the shop's item list and for the vibration on/off buttons, shared by
    /// several tests.
    /// </summary>
    const string LIST = "Setting/diagram1/back/";
    const string VIBRATION = "Option/diagram/back/list2/";

    // Other values in memory than on disk, so only a load can bring the saved ones back.
    static void Forget()
    {
        ClientData.Gold = -1;
        System.Array.Fill(ClientData.EquipData, -1);
        System.Array.Fill(ClientData.InventoryData, -1);
        System.Array.Fill(ClientData.RankJum, -1);
        System.Array.Fill(ClientData.TimeRankJum, -1);
        System.Array.Fill(ClientData.TargetRankJum, -1);
        ClientData.SoundVolume = -1f;
        // Negated rather than set, so it differs from the saved value whichever way the test saved
        // it.
        ClientData.Vibration = !ClientData.Vibration;
    }

    [Fact]
    public void Boot_PlaysSettingBgm_ShowsGold_LoadsEverySavedField()
    {
        int[] equip = new int[25], inventory = { 1, 2, 3, 4, 0 };
        int[] normal = { 900, 800, 700, 600, 500 }, speed = { 90, 80, 70, 60, 50 }, target = { 9, 8, 7, 6, 5 };
        // Fills the slots with 0, 10, ..., 240 so every slot holds a distinct value, and a value
        // loaded into the wrong slot fails the comparison.
        for (int i = 0; i < equip.Length; i++)
            equip[i] = i * 10;
        ClientData.Gold = 1234;
        equip.CopyTo(ClientData.EquipData, 0);
        inventory.CopyTo(ClientData.InventoryData, 0);
        normal.CopyTo(ClientData.RankJum, 0);
        speed.CopyTo(ClientData.TimeRankJum, 0);
        target.CopyTo(ClientData.TargetRankJum, 0);
        ClientData.SoundVolume = 0.25f;
        ClientData.Vibration = false;
        ClientData.SaveGame();
        // The save above went to this test's folder, and Forget overwrote memory, so the
        // assertions below can pass only if Boot reads that file.
        Forget();

        string printed = Boot();

        Assert.Contains("[sound] Bgm_Setting", printed);
        Assert.True(AudioController.IsPlaying("Bgm_Setting"));
        // The saved SoundVolume is expected to be applied to the Bgm category at boot, not only
        // restored into ClientData.
        Assert.Equal(0.25f, AudioController.GetCategoryVolume("Bgm"));
        Assert.True(Shown("Main"));
        Assert.False(Shown("BackButton"));
        Assert.Equal("1234", Text("Money/gold"));
        Assert.Equal(1234, ClientData.Gold);
        Assert.Equal(equip, ClientData.EquipData);
        Assert.Equal(inventory, ClientData.InventoryData);
        Assert.Equal(normal, ClientData.RankJum);
        Assert.Equal(speed, ClientData.TimeRankJum);
        Assert.Equal(target, ClientData.TargetRankJum);
        Assert.Equal(0.25f, ClientData.SoundVolume);
        Assert.False(ClientData.Vibration);
    }

    [Fact]
    public void ModePanels_ShowTheirRanking_RecordShowsEachBest()
    {
        Boot();
        new[] { 900, 800, 700, 600, 500 }.CopyTo(ClientData.RankJum, 0);
        new[] { 90, 80, 70, 60, 50 }.CopyTo(ClientData.TimeRankJum, 0);
        new[] { 9, 8, 7, 6, 5 }.CopyTo(ClientData.TargetRankJum, 0);

        // Pairs each menu button with the panel it opens and the ranking array that panel should
        // list. The panel's rank1 to rankN labels are compared as text against entries 0 to
        // RANK_MAX-1.
        foreach (var (button, panel, rank) in new[] { ("btn1", "Normal", ClientData.RankJum), ("btn2", "Speed", ClientData.TimeRankJum), ("btn6", "Target", ClientData.TargetRankJum) })
        {
            Run("click " + button);
            Assert.True(Shown(panel));
            Assert.True(Shown("StartButton"));
            for (int i = 0; i < ClientData.RANK_MAX; i++)
                Assert.Equal(rank[i].ToString(), Text(panel + "/diagram/rank" + (i + 1)));
            // Returns to the main screen so the next button in the list can be clicked.
            Run("click BackButton");
        }

        Run("click btn4");
        Assert.True(Shown("Record"));
        Assert.False(Shown("StartButton"));
        // The record screen is expected to show the first entry of each ranking array: 900, 90 and
        // 9.
        Assert.Equal(new[] { "900", "90", "9" }, new[] { Text("Record/diagram/record/normal"), Text("Record/diagram/record/speed"), Text("Record/diagram/record/target") });
    }

    [Fact]
    public void Shop_BuysWithGold_NeedGoldWithout_EquipsOwned_SavedOnBack()
    {
        Boot();
        ClientData.Gold = 4000;

        // The helmet slot, then its Silver Halmet (item 2, 3000 gold, index 7).
        Run("click btn3", "click back2", "click back3");
        Assert.Equal("3000 Gold", Text(LIST + "back3/back_text4"));
        Assert.True(Shown("PopBuy"));
        Run("click btn_yes");
        // 4000 - 3000 leaves 1000, and the gold label is expected to refresh at once.
        Assert.Equal(1000, ClientData.Gold);
        Assert.Equal("1000", Text("Money/gold"));
        // After one purchase, slot 7 is expected to hold 10, and that same number is shown as the
        // item's count label.
        Assert.Equal(10, ClientData.EquipData[7]);
        Assert.Equal("10", Text(LIST + "back3/back_count"));
        Assert.True(Shown("PopEquip"));
        Assert.False(Shown("PopBuy"));

        // Owned now: choosing it equips it.
        Run("click btn_yes", "click back3");
        Assert.False(Shown("PopEquip"));
        Assert.Equal(2, ClientData.InventoryData[1]);
        // Compared to 3 decimal places, because the fill is a float.
        Assert.Equal(0.15, Fill(LIST + "t_pow/gauge/gauge1"), 3);
        Assert.Equal(0, Fill(LIST + "t_con/gauge/gauge1"), 3);

        // Equipped already: choosing it again offers more, which 1000 gold cannot pay.
        Run("click back3", "click btn_yes");
        // The second offer is refused for lack of gold: 1000 is below the 3000 price, so neither
        // the gold nor the slot changes.
        Assert.True(Shown("PopNeedGold"));
        Assert.Equal(1000, ClientData.Gold);
        Assert.Equal(10, ClientData.EquipData[7]);

        // Closes the popup and backs out twice to the main screen. The values checked after Forget
        // and Boot must have been saved on that way out.
        Run("click btn_yes", "click BackButton", "click BackButton");
        Assert.True(Shown("Main"));
        Forget();
        Boot();
        Assert.Equal("1000", Text("Money/gold"));
        Assert.Equal(10, ClientData.EquipData[7]);
        Assert.Equal(2, ClientData.InventoryData[1]);
    }

    [Fact]
    public void Options_BgmVolumeAppliedAndSaved_VibrationSaved()
    {
        Boot();
        // The gauge click sets the volume slider to 0.4; btn_off then turns vibration off.
        Run("click btn5", "click gauge 0.4", "click btn_off");
        Assert.Equal(0.4f, AudioController.GetCategoryVolume("Bgm"));
        Assert.Equal(0.4f, ClientData.SoundVolume);
        Assert.False(ClientData.Vibration);
        Assert.Equal("btn_off01", Sprite(VIBRATION + "btn_off"));

        Run("click BackButton");
        Forget();
        Boot();
        Assert.Equal(0.4f, AudioController.GetCategoryVolume("Bgm"));
        Assert.False(ClientData.Vibration);
        Run("click btn5");
        // After the reload, the slider is expected to start from the saved 0.4.
        Assert.Equal(0.4f, Menu("Option/diagram/back/list1/gauge").GetComponent<UISlider>().value);
        // With vibration off, the on button keeps its plain sprite; the 01 sprite appears only on
        // the button for the current choice.
        Assert.Equal("btn_on", Sprite(VIBRATION + "btn_on"));

        Run("click btn_on", "click BackButton");
        Assert.Equal("btn_on01", Sprite(VIBRATION + "btn_on"));
        Forget();
        Boot();
        Assert.True(ClientData.Vibration);
    }

    [Fact]
    public void BackAndEscape_ReturnToMain_ClosePopup_AskToQuit()
    {
        Boot();
        Run("click btn1", "click BackButton");
        Assert.True(Shown("Main"));
        Assert.False(Shown("Normal"));
        Assert.False(Shown("BackButton"));

        Run("click btn2", "key Escape");
        Assert.True(Shown("Main"));
        Assert.False(Shown("Speed"));

        // The Escape in the previous step was less than a second ago, so the wait of 1.1 seconds
        // is needed before this press counts.
        Run("wait 1.1", "key Escape");
        Assert.True(Shown("PopQuit"));
        // One press is one step back: a second press within a second does nothing.
        Run("key Escape");
        Assert.True(Shown("PopQuit"));
        Run("wait 1.1", "key Escape");
        // A later Escape closes the quit popup and returns to Main without requesting a quit.
        Assert.False(Shown("PopQuit"));
        Assert.True(Shown("Main"));
        Assert.False(Application.quitRequested);
    }

    [Fact]
    public void QuitPopup_NoStays_YesQuits()
    {
        Boot();
        Run("key Escape", "click btn_no");
        Assert.False(Shown("PopQuit"));
        Assert.False(Application.quitRequested);

        // Waits out the one-second gap after the Escape above before opening the popup again and
        // confirming.
        string printed = Run("wait 1.1", "key Escape", "click btn_yes");
        Assert.True(Application.quitRequested);
        // Application.Quit logs this line, and the host prints it with the log prefix.
        Assert.Contains("[log] Application.Quit", printed);
    }

    [Fact]
    public void Buy_WithGoldEqualToThePrice_Buys()
    {
        Boot();
        ClientData.Gold = 1000;
        // The first back2 opens the slot, and the second chooses its item, which costs exactly the
        // 1000 gold held.
        Run("click btn3", "click back2", "click back2", "click btn_yes");
        // Gold equal to the price is enough: the buy goes through and leaves 0.
        Assert.Equal(0, ClientData.Gold);
        Assert.Equal(10, ClientData.EquipData[6]);
        Assert.True(Shown("PopEquip"));
    }

    [Fact]
    public void Choosing_AnUnownedItem_OffersToBuyAndDoesNotEquip()
    {
        Boot();
        // The fifth item of the first slot is not owned, so choosing it is expected to open the
        // buy popup instead of equipping it.
        Run("click btn3", "click back1", "click back5");
        Assert.True(Shown("PopBuy"));
        Run("click btn_no");
        Assert.False(Shown("PopBuy"));
        Assert.Equal(0, ClientData.InventoryData[0]);
        Assert.Equal(0, Fill(LIST + "t_pow/gauge/gauge1"), 3);
    }

    [Fact]
    public void Ranking_TakesAScoreInItsPlace_LowestDrops()
    {
        // Calls SetJum directly on the static arrays, with no Boot.
        new[] { 50, 40, 30, 20, 10 }.CopyTo(ClientData.RankJum, 0);
        // 35 goes between 40 and 30, everything below moves down one place, and 10 falls off the
        // end.
        ClientData.SetJum(35);
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, ClientData.RankJum);
        // A score below every entry leaves the ranking unchanged.
        ClientData.SetJum(5);
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, ClientData.RankJum);
    }
}
