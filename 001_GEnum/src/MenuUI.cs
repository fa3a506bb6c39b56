/*
 * Runs the game's main menu screen. It switches between seven panels and four popups by turning
 * GameObjects on and off, indexed by two enums. It tracks the visible panel in m_menuMode and the
 * open popup in m_popupMode, where MAX means none. The button handlers change those modes and call
 * showMain, which hides every other panel and refreshes the chosen one from ClientData. In the
 * equipment panel, SelectEquip opens the item list for one of five slots, and the same five
 * buttons then pick an item, which is either equipped directly or offered through the buy popup;
 * prices, counts and labels are looked up at slot * 5 + item. A batter model, found or created by
 * name, is posed for each view and turned each physics step from the x position of forTrans, using
 * the camera, batter and starting position that Open caches.
 */
using UnityEngine;

public class MenuUI : UIMainContainer
{
    #region private 변수
    /// <summary>
    /// Values 0 to 6 index m_menuType directly, so this order must match the order of panels
    /// assigned in the inspector. MAX (7) is the panel count used by showMain's loop, and it also
    /// marks "no panel" in m_menuMode.
    /// </summary>
    enum MENU_TYPE : int
    {
        MAINMENU = 0,
        NORMALMODE ,
        SPEEDMODE,
        SETTING,
        RECORD,
        OPTION,
        TARGETMODE,
        MAX,
    };

    /// <summary>
    /// Values 0 to 3 index m_popupType. MAX (4) marks that no popup is open, which the input
    /// handlers check before acting.
    /// </summary>
    enum POPUP_TYPE : int
    {
        POPBUY = 0,
        QUIT,
        POPEQUIP,
        POPNEEDGOLD,
        MAX,
    };
    [SerializeField]
    private GameObject[] m_menuType = new GameObject[7];

    [SerializeField]
    private GameObject[] m_popupType = new GameObject[4];

    /// <summary>
    /// showMain shows it for every panel except the main menu.
    /// </summary>
    [SerializeField]
    private GameObject m_backButton;

    /// <summary>
    /// showMain shows it for the three play modes; Open and pushBackButton hide it.
    /// </summary>
    [SerializeField]
    private GameObject m_startButton;

    [SerializeField]
    private GameObject m_setButton;

    [SerializeField]
    private GameObject m_Money;

    [SerializeField]
    private UILabel m_TextMoney;

    /// <summary>
    /// Price table read at slot * 5 + item, giving five slots of five items each, 25 entries. Item
    /// 0 of every slot costs 0. Example: slot 2, item 3 reads index 13, which is 2500.
    /// </summary>
    int[] nEquipGold = new int[] { 0, 1000, 3000, 5000, 10000, 0, 1000, 3000, 5000, 10000, 0, 500, 1500, 2500, 5000, 0, 500, 1500, 2500, 5000 , 0 , 1500 , 3000, 4500, 6000};

    /// <summary>
    /// One row per slot. Each item takes three columns (name, effect, third label), which ViewText
    /// reads at item * 3 + label, so a row holds 5 * 3 = 15 columns.
    /// </summary>
    string[,] item_text = new string[,] { 
        {"Normal Bat", string.Empty  , string.Empty , "Bronze Bat", "Power +1%", string.Empty , "Silver Bat", "Power +3%", string.Empty , "Gold Bat", "Power +5%", string.Empty , "Black Bat", "Power +10%", string.Empty},
        { "Normal Halmet", string.Empty  , string.Empty , "Bronze Halmet", "Power +1%", string.Empty , "Silver Halmet", "Power +3%", string.Empty , "Gold Halmet", "Power +5%", string.Empty , "Black Halmet", "Power +10%", string.Empty},
        { "Normal Arm", string.Empty  , string.Empty , "Bronze Arm", "Contact +1%", string.Empty , "Silver Arm", "Contact +3%", string.Empty , "Gold Arm", "Contact +5%", string.Empty , "Black Arm", "Contact +10%", string.Empty},
        { "Normal Glove", string.Empty  , string.Empty , "Bronze Glove", "Contact +1%", string.Empty , "Silver Glove", "Contact +3%", string.Empty , "Gold Glove", "Contact +5%", string.Empty , "Black Glove", "Contact +10%", string.Empty},
        { "Normal Foot", string.Empty  , string.Empty , "Bronze Foot", "Burning +5%", string.Empty , "Silver Foot", "Burning +10%", string.Empty , "Gold Foot", "Burning +15%", string.Empty , "Black Foot", "Burning +20%", string.Empty}
    };

    #endregion
    #region private 변수
    /// <summary>
    /// Panel currently shown. Open sets it to MAX before showMain sets MAINMENU, and OnClickMenu
    /// writes the submenu values after showMain returns.
    /// </summary>
    MENU_TYPE m_menuMode;

    /// <summary>
    /// Open popup, or MAX when none. pushBackButton and the SelectEquip handlers do nothing while
    /// it is not MAX.
    /// </summary>
    POPUP_TYPE m_popupMode;

    /// <summary>
    /// Transform of the object named CH_Batter. SetCharacter sets it, and the menu handlers and
    /// FixedUpdate pose and rotate it.
    /// </summary>
    Transform m_hitterTrans;
    
    /// <summary>
    /// Camera.main, cached by Open. OnClickMenu turns it off for the option panel and
    /// pushStartButton turns it off before loading a game; pushBackButton turns it on again when
    /// returning to the main menu.
    /// </summary>
    Camera mc_camera;

    /// <summary>
    /// m_bstarted and m_fTime form the Escape debounce in Update: after one handled Escape press,
    /// input is ignored until m_fTime passes one second.
    /// </summary>
    bool m_bstarted;
    /// <summary>
    /// True while the equipment panel shows the item list (diagram1) instead of the slot overview
    /// (diagram). It decides whether the SelectEquip buttons pick a slot or an item.
    /// </summary>
    bool m_bSubmenu;
    float m_fTime;

    /// <summary>
    /// Slot 0 to 4, set by SelectEquip. pushYes and SelectEquipResult combine it with m_iItemSelect
    /// as slot * 5 + item.
    /// </summary>
    int m_iSubSelect; // 서브메뉴에서 선택된것
    int m_iItemSelect; // 서브 아이템 선택된것
    #endregion
    #region public 변수
    /// <summary>
    /// FixedUpdate turns the x position of this object into the batter's yaw.
    /// </summary>
    public Transform forTrans;
    #endregion
    #region private 함수

    Vector3 oldTrans; // 이동치값이 달라지면만 호출
    float cha_x; //얼마나 회전했는가를 나타낸다
    #endregion

    #region framework 함수
    protected override void  Init()
    {
        base.Init ();
    }

    /// <summary>
    /// Resets the menu to its starting state each time the container opens: no popup, the main menu
    /// panel, menu music, a batter present, and the current forTrans position as the baseline.
    /// </summary>
    protected override void  Open()
    {
        base.Open();

        m_startButton.SetActive(false);
        m_Money.SetActive(true);

        // Both modes go to MAX first so no popup or panel mode from an earlier visit survives;
        // showMain then sets the main menu mode.
        m_menuMode = MENU_TYPE.MAX;
        m_popupMode = POPUP_TYPE.MAX;

        BaseSingleton<UIManager>.GetInstance().soundM.StopSound(eSOUND_CATEGORY.BGM);
        BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.BGM, "Setting", true);
        showMain(MENU_TYPE.MAINMENU);
        // showMain(MAINMENU) already calls ResetMainMenu, so the button tweens are restarted a
        // second time here.
        ResetMainMenu();
      
        mc_camera = Camera.main;
        mc_camera.gameObject.SetActive(true);

        m_bstarted = false;
        m_bSubmenu = false;

        SetCharacter();

        // Baseline for FixedUpdate's change check. The yaw of 120 matches the batter's starting
        // rotation in SetCharacter.
        oldTrans = new Vector3(forTrans.position.x, forTrans.position.y, forTrans.position.z);
        cha_x = 120.0f;
    }

    /// <summary>
    /// Returns true when current gold covers the price at inven * 5 + item, and an equal amount
    /// passes. Example: exactly 1000 gold buys slot 0, item 1.
    /// </summary>
    bool CanBuy(int inven, int item)
    {
        bool bbuy = false;

        if (nEquipGold[inven * 5 + item] <= ClientData.Gold)
        {
            bbuy = true;
        }

        return bbuy;
    }

    /// <summary>
    /// Confirm button. It quits for QUIT, tries the purchase for POPBUY, and closes the result
    /// popup for POPEQUIP or POPNEEDGOLD. It does nothing when no popup is open.
    /// </summary>
    public void pushYes()
    {
        if (m_popupMode == POPUP_TYPE.QUIT)
        {
            GameQuit();
        }
        else if (m_popupMode ==  POPUP_TYPE.POPBUY)
        {
            if (CanBuy(m_iSubSelect,m_iItemSelect))
            {
                // Gold is taken, and the item's owned count in EquipData grows by 10, at the same
                // slot * 5 + item index used for the price.
                ClientData.Gold -= nEquipGold[m_iSubSelect * 5 + m_iItemSelect];

                ClientData.EquipData[m_iSubSelect * 5 + m_iItemSelect] += 10;

                // Writes the new count into the item-list row for the chosen item (back1 to back5
                // under diagram1), the list SelectEquip filled.
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (m_iItemSelect + 1)).transform.Find("back_count").GetComponent<UILabel>().text = ClientData.EquipData[m_iSubSelect * 5 + m_iItemSelect].ToString();

                UpdateMoney();

                m_popupMode = POPUP_TYPE.POPEQUIP;
            }
            else
            {
                m_popupMode = POPUP_TYPE.POPNEEDGOLD;
            }
            // By now m_popupMode names the result popup. It is shown before the buy popup is
            // hidden, so one popup stays visible throughout.
            m_popupType[(int)m_popupMode].SetActive(true);

            m_popupType[(int)POPUP_TYPE.POPBUY].SetActive(false);
        }
        else if (m_popupMode == POPUP_TYPE.POPEQUIP)
        {
            pushNo();
        }
        else if (m_popupMode == POPUP_TYPE.POPNEEDGOLD)
        {
            pushNo();
        }
    }

    /// <summary>
    /// Hides the popup named by m_popupMode and marks none as open. Within this class it is only
    /// reached while a popup is open, because Update and pushYes check the mode first.
    /// </summary>
    public void pushNo()
    {
        m_popupType[(int)m_popupMode].SetActive(false);
        m_popupMode = POPUP_TYPE.MAX;
    }

    public void GameQuit()
    {
        Application.Quit();
    }
    void FixedUpdate()
    {
        // Turns the batter only when forTrans has moved, with yaw = x * -50. An x of -2.4 gives
        // 120 degrees, the yaw the batter starts with; an x of 0 gives 0.
        Vector3 newTrans = new Vector3(forTrans.position.x, forTrans.position.y, forTrans.position.z);
        //변경 되었나?...
        if (oldTrans != newTrans)
        {
            cha_x = forTrans.transform.position.x * -50.0f;
            //기존 데이터 갱신..
            oldTrans = newTrans;

            //캐릭터 회전..
            m_hitterTrans.transform.rotation = Quaternion.Euler(new Vector3(0, cha_x, 0));
        }
    }
    /// <summary>
    /// 버튼을 눌렀습니다 입력체크 여부 판단
    /// </summary>
    
    void Update()
    {
        // m_fTime keeps counting every frame, and once it passes one second the debounce flag
        // clears. Input.GetKey stays true on every frame the key is held, so without the flag a
        // held Escape would close a popup and then act again on the next frame.
        m_fTime += Time.deltaTime;
        if (m_fTime > 1.0f) //입력가능여부 판단.
            m_bstarted = false;

        if (m_bstarted) return;

        // Escape acts in priority order: close an open popup, else ask to quit from the main menu,
        // else behave like the back button.
        if (Input.GetKey(KeyCode.Escape))
        {         
            if (m_popupMode != POPUP_TYPE.MAX)
            {
                pushNo();
                
            }
            else if (m_menuMode == MENU_TYPE.MAINMENU)
            {
                m_popupType[(int)POPUP_TYPE.QUIT].SetActive(true);
                m_popupMode = POPUP_TYPE.QUIT;
            }
            else
            {
                pushBackButton();
            }
            m_bstarted = true;
            m_fTime = 0.0f;
        }
    }

    void UpdateMoney()
    {
        m_TextMoney.text = ClientData.Gold.ToString();
    }

    /// <summary>
    /// Makes sure a batter named CH_Batter exists, creating it at (3.2, 0, 0) with yaw 120 only
    /// when the name lookup finds nothing. It then looks the name up again, so m_hitterTrans points
    /// at whichever object holds that name.
    /// </summary>
    void SetCharacter()
    {
        //캐릭터 회전..
        if (GameObject.Find("CH_Batter") == null)
        {
            GameObject batter = PlayerSettingManager.CreateMenuPlayer(PlayerSettingManager.PLAYERTYPE.TOOTA_BATTER, 1);
            batter.name = "CH_Batter";
            batter.transform.rotation = Quaternion.Euler(new Vector3(0, 120, 0));
            batter.transform.position = new Vector3(3.20f, 0.0f, 0.0f);
            batter.GetComponent<PlayerSettingManager>().ChangeCharUniform(PlayerSettingManager.PLAYERTYPE.TOOTA_BATTER, 1, 1, 1, 1, 1);

            m_hitterTrans = batter.transform;
        }

        m_hitterTrans = GameObject.Find("CH_Batter").transform;

        m_hitterTrans.transform.GetComponent<PlayerSettingManager>().ChangeAllEquip(1); //배팅팀은 항상 원정팀을 빌려쓰는걸루...
    }

    /// <summary>
    /// Restarts the slide-in tweens of the six main-menu buttons btn1 to btn6, the same names
    /// OnClickMenu switches on.
    /// </summary>
    void ResetMainMenu()
    {
        for (int i = 0; i < 6; i++)
        {
            m_menuType[(int)MENU_TYPE.MAINMENU].transform.Find("list").transform.Find("btn" + (i + 1)).GetComponent<TweenPosition>().ResetToBeginning();
            m_menuType[(int)MENU_TYPE.MAINMENU].transform.Find("list").transform.Find("btn" + (i + 1)).GetComponent<TweenPosition>().PlayForward();
        }
    }
    /// <summary>
    /// Replays the entry tween of the given panel's diagram/back. It then fills in data for the
    /// panels that show any: rankings for RECORD, gauges and equipped items for SETTING, and
    /// vibration and volume for OPTION.
    /// </summary>
    void ResetSubMenu(MENU_TYPE m_type)
    {
        m_menuType[(int)m_type].transform.Find("diagram").transform.Find("back").GetComponent<TweenPosition>().ResetToBeginning();
        m_menuType[(int)m_type].transform.Find("diagram").transform.Find("back").GetComponent<TweenPosition>().PlayForward();

        if (m_type == MENU_TYPE.RECORD)
        {
            m_menuType[(int)MENU_TYPE.RECORD].transform.Find("diagram").transform.Find("rank").GetComponent<TweenPosition>().ResetToBeginning();
            m_menuType[(int)MENU_TYPE.RECORD].transform.Find("diagram").transform.Find("rank").GetComponent<TweenPosition>().PlayForward();
            m_menuType[(int)MENU_TYPE.RECORD].transform.Find("diagram").transform.Find("name").GetComponent<TweenPosition>().ResetToBeginning();
            m_menuType[(int)MENU_TYPE.RECORD].transform.Find("diagram").transform.Find("name").GetComponent<TweenPosition>().PlayForward();
            m_menuType[(int)MENU_TYPE.RECORD].transform.Find("diagram").transform.Find("record").GetComponent<TweenPosition>().ResetToBeginning();
            m_menuType[(int)MENU_TYPE.RECORD].transform.Find("diagram").transform.Find("record").GetComponent<TweenPosition>().PlayForward();

            m_menuType[(int)MENU_TYPE.RECORD].transform.Find("diagram").GetComponent<MenuRecordUI>().SetRecordInfo();
        }
        else if (m_type == MENU_TYPE.SETTING)
        {
            // fillAmount is the stat times 5, so a power of 0.2 fills the gauge and 0.1 fills half
            // of it.
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("t_pow").transform.Find("gauge").transform.Find("gauge1").GetComponent<UISprite>().fillAmount = ClientData.GetPower() * 5.0f;
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("t_con").transform.Find("gauge").transform.Find("gauge1").GetComponent<UISprite>().fillAmount = ClientData.GetContact() * 5.0f;

            for (int i = 0; i < 5; i++)
            {
                // The icon name joins slot and equipped item, both counted from 1. Example: slot 2
                // with item 3 equipped gives "tem3_4".
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_item1").GetComponent<UISprite>().spriteName = "tem" + (i + 1) + "_" + (ClientData.InventoryData[i] + 1);

                // Item 0 shows no count. Other items show their count from EquipData at item +
                // slot * 5, the same layout as nEquipGold.
                if (ClientData.InventoryData[i] == 0)
                {
                    m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_count").GetComponent<UILabel>().text = string.Empty;
                }
                else
                {
                    m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_count").GetComponent<UILabel>().text
                    = ClientData.EquipData[ClientData.InventoryData[i] + (i *5)].ToString();
                }
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text1").GetComponent<UILabel>().text = ViewText(i, ClientData.InventoryData[i], 0);
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text2").GetComponent<UILabel>().text = ViewText(i, ClientData.InventoryData[i], 1);
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text3").GetComponent<UILabel>().text = ViewText(i, ClientData.InventoryData[i], 2);
                // The price column stays empty in this overview; only the item list filled by
                // SelectEquip shows prices.
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text4").GetComponent<UILabel>().text = string.Empty;
            }
        }
        else if (m_type == MENU_TYPE.OPTION)
        {
            ViewVibration();
            GetVolume();
        }
    }

    /// <summary>
    /// Copies the saved volume into the option slider; SetVolume goes the other way.
    /// </summary>
    void GetVolume()
    {
        UISlider gauge = m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list1").transform.Find("gauge").GetComponent<UISlider>();

        gauge.value = ClientData.SoundVolume;
    }
    
    /// <summary>
    /// Reads the slider, clamps it to 0..1, stores it in ClientData and applies it to the BGM
    /// category only.
    /// </summary>
    public void SetVolume()
    {
        UISlider gauge = m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list1").transform.Find("gauge").GetComponent<UISlider>();

        if (gauge.value < 0)
            gauge.value = 0;

        if (gauge.value > 1)
            gauge.value = 1;

        ClientData.SoundVolume = gauge.value;

        BaseSingleton<UIManager>.GetInstance().soundM.SetSoundVolume(eSOUND_CATEGORY.BGM, ClientData.SoundVolume);
    }

    void ViewVibration()
    {
        // The sprite with the 01 suffix marks the active choice: btn_on01 with btn_off when
        // vibration is on, and btn_on with btn_off01 when it is off. MakePixelPerfect follows each
        // change so the widget takes the size of its new sprite.
        if (ClientData.Vibration == true)
        {
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_on").GetComponent<UISprite>().spriteName = "btn_on01";
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_on").GetComponent<UISprite>().MakePixelPerfect();
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_off").GetComponent<UISprite>().spriteName = "btn_off";
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_off").GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_on").GetComponent<UISprite>().spriteName = "btn_on";
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_on").GetComponent<UISprite>().MakePixelPerfect();
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_off").GetComponent<UISprite>().spriteName = "btn_off01";
            m_menuType[(int)MENU_TYPE.OPTION].transform.Find("diagram").transform.Find("back").transform.Find("list2").transform.Find("btn_off").GetComponent<UISprite>().MakePixelPerfect();
        }
    }

/// <summary>
/// 값에따라 Active 처리로 바꿈
/// </summary>
/// <param name="m_type"></param>
    void showMain(MENU_TYPE m_type)
    {
        // Activates only the panel at m_type's index and deactivates the other six.
        for (int i = 0; i < (int)MENU_TYPE.MAX; i++)
        {
            if (i == (int)m_type)
            {
                m_menuType[i].SetActive(true);
            }
            else
            {
                m_menuType[i].SetActive(false);
            }
        }

        // Only the main menu branch sets m_menuMode here. For other panels the caller (OnClickMenu
        // or pushBackButton) sets or keeps the mode.
        if (m_type == MENU_TYPE.MAINMENU)
        {
            m_backButton.SetActive(false);
            ResetMainMenu();
            m_menuMode = MENU_TYPE.MAINMENU;
        }
        else
        {
            ResetSubMenu(m_type);
            m_backButton.SetActive(true);
        }

        // The start button is only turned on here; pushBackButton turns it off on the way back to
        // the main menu. Each play-mode panel also refreshes its own ranking component.
        if (m_type == MENU_TYPE.NORMALMODE || m_type == MENU_TYPE.SPEEDMODE || m_type == MENU_TYPE.TARGETMODE)
        {
            m_startButton.SetActive(true);

            if (m_type == MENU_TYPE.NORMALMODE)
            {
                m_menuType[(int)MENU_TYPE.NORMALMODE].transform.Find("diagram").transform.GetComponent<MenuRankUI>().SetRank();
            }
            else if (m_type == MENU_TYPE.SPEEDMODE)
            {
                m_menuType[(int)MENU_TYPE.SPEEDMODE].transform.Find("diagram").transform.GetComponent<MenuTimeRankUI>().SetTimeRank();
            }
            else
            {
                m_menuType[(int)MENU_TYPE.TARGETMODE].transform.Find("diagram").transform.GetComponent<MenuTargetRankUI>().SetTargetRank();
            }
        }
        // Gold is redrawn on every panel switch.
        UpdateMoney();
    }

    public void pushBackButton()
    {
        // The click sound plays even when an open popup blocks the rest of the method.
        BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "BackButton", false, false, true);

        if (m_popupMode != POPUP_TYPE.MAX)
            return;

        // Leaving the option or equipment views saves ClientData. This includes leaving the item
        // list, where m_menuMode is still SETTING.
        if (m_menuMode == MENU_TYPE.OPTION || m_menuMode == MENU_TYPE.SETTING)
        {
            ClientData.SaveGame();
        }

        // From the item list, back returns to the slot overview. The batter goes back to its
        // default pose, diagram1 is swapped for diagram, and showMain(SETTING) redraws the
        // overview with any newly equipped items.
        if (m_bSubmenu == true)
        {
            m_hitterTrans.transform.position = new Vector3(3.20f, 0.0f, 0.0f);
            m_hitterTrans.transform.rotation = Quaternion.Euler(new Vector3(0, 120, 0));

            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").gameObject.SetActive(false);
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").gameObject.SetActive(true);

            m_bSubmenu = false;
            showMain(MENU_TYPE.SETTING);
        }
        else
        {
            m_startButton.SetActive(false);
            showMain(MENU_TYPE.MAINMENU);
            // Restores the camera that OnClickMenu turns off for the option panel.
            mc_camera.gameObject.SetActive(true);
        }
    }
    public void pushStartButton()
    {
        // Only the three play modes start a game. Each stops the menu music, starts the "Start"
        // music, turns off the menu camera and hands a mode-specific loader to LoadingUI. In any
        // other mode only the click sound plays.
        BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "MainButton", false, false, true);

        if (m_menuMode == MENU_TYPE.NORMALMODE)
        {
            BaseSingleton<UIManager>.GetInstance().soundM.StopSound(eSOUND_CATEGORY.BGM);
            BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.BGM, "Start", true);
            mc_camera.gameObject.SetActive(false);
            LoadingUI ui = BaseSingleton<UIManager>.GetInstance().Open("LoadingUI", false) as LoadingUI;
            ui.Load(new SingleGameLoader());
        }
        else if (m_menuMode == MENU_TYPE.SPEEDMODE)
        {
            BaseSingleton<UIManager>.GetInstance().soundM.StopSound(eSOUND_CATEGORY.BGM);
            BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.BGM, "Start", true);
            mc_camera.gameObject.SetActive(false);
            LoadingUI ui = BaseSingleton<UIManager>.GetInstance().Open("LoadingUI", false) as LoadingUI;
            ui.Load(new TimeGameLoader());
        }
        else if (m_menuMode == MENU_TYPE.TARGETMODE)
        {
            BaseSingleton<UIManager>.GetInstance().soundM.StopSound(eSOUND_CATEGORY.BGM);
            BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.BGM, "Start", true);
            mc_camera.gameObject.SetActive(false);
            LoadingUI ui = BaseSingleton<UIManager>.GetInstance().Open("LoadingUI", false) as LoadingUI;
            ui.Load(new TargetGameLoader());
        }
    }


    public void OnClickMenu(GameObject go)
    {
        // Picks the panel by the clicked object's name. m_menuMode is set after showMain, which
        // does not set it for submenus. Names outside btn1 to btn6 change no panel but still play
        // the sound and the batter's Swing animation.
        switch (go.name) //go.name은 GameObject의 이름을 뜻한다.
        {
            case "btn1": // one 버튼을 누를경우
                showMain(MENU_TYPE.NORMALMODE); 
                m_menuMode = MENU_TYPE.NORMALMODE;
                break;
            case "btn2": // two 버튼을 누를경우
                showMain(MENU_TYPE.SPEEDMODE);
                m_menuMode =MENU_TYPE.SPEEDMODE;
                break;
            case "btn3": // three 버튼을 누를경우
                showMain(MENU_TYPE.SETTING);
                m_menuMode = MENU_TYPE.SETTING;
                break;
            case "btn4": // four 버튼을 누를경우
                showMain(MENU_TYPE.RECORD);
                m_menuMode = MENU_TYPE.RECORD;
                break;
            case "btn5": // five 버튼을 누를경우
                showMain(MENU_TYPE.OPTION);
                m_menuMode = MENU_TYPE.OPTION;
                // The option panel runs with the menu camera off; pushBackButton turns it on
                // again.
                mc_camera.gameObject.SetActive(false);
                break;
            case "btn6": // six 버튼을 누를경우
                showMain(MENU_TYPE.TARGETMODE);
                m_menuMode = MENU_TYPE.TARGETMODE;
                break;
        }

        BaseSingleton<UIManager>.GetInstance().soundM.PlaySound(eSOUND_CATEGORY.EFFECT, "PageClick", false, false, true);
        m_hitterTrans.transform.GetComponent<Animator>().Play("Swing");
    }

    /// <summary>
    /// Returns true when a pick should open the buy popup rather than equip. That happens when the
    /// item is the one already equipped, or when its count in EquipData is 0; item 0 never opens
    /// it. Example: with item 2 equipped in slot 1, picking item 2 opens the popup, picking item 3
    /// with count 0 does too, and picking item 3 with count 10 equips it.
    /// </summary>
    bool IsInvenThisEquip(int inven, int item)
    {
        if (item == 0) return false;
        if (ClientData.InventoryData[inven] == item ||
            ClientData.EquipData[(inven * 5) + item] == 0)
        {
            return true;
        }

        return false;
    }

    public void SelectEquipOne()
    {
        // The first press opens the item list for slot 0 and moves the batter to the close pose at
        // (3.6, -0.5, -2.9) with yaw 90. Once the list is open, the same button picks item 0 of
        // the chosen slot. Presses are ignored while a popup is open.
        if (m_popupMode != POPUP_TYPE.MAX)
            return;

        if (!m_bSubmenu)
        {
            SelectEquip(0);
            m_hitterTrans.transform.position = new Vector3(3.6f, -0.5f, -2.9f);
            m_hitterTrans.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        }
        else
        {
            m_iItemSelect = 0;

            SelectEquipResult();
        }
    }

    public void SelectEquipTwo()
    {
        // Same as SelectEquipOne, for slot 1 or item 1.
        if (m_popupMode != POPUP_TYPE.MAX)
            return;

        if (!m_bSubmenu)
        {
            SelectEquip(1);
            m_hitterTrans.transform.position = new Vector3(3.6f, -0.5f, -2.9f);
            m_hitterTrans.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        }
        else
        {
            m_iItemSelect = 1;

            SelectEquipResult();
        }
    }

    public void SelectEquipThree()
    {
        // Same as SelectEquipOne, for slot 2 or item 2.
        if (m_popupMode != POPUP_TYPE.MAX)
            return;

        if (!m_bSubmenu)
        {
            SelectEquip(2);
            m_hitterTrans.transform.position = new Vector3(3.6f, -0.5f, -2.9f);
            m_hitterTrans.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        }
        else
        {
            m_iItemSelect = 2;

            SelectEquipResult();
        }
    }

    public void SelectEquipFour()
    {
        // Same as SelectEquipOne, for slot 3 or item 3.
        if (m_popupMode != POPUP_TYPE.MAX)
            return;

        if (!m_bSubmenu)
        {
            SelectEquip(3);
            m_hitterTrans.transform.position = new Vector3(3.6f, -0.5f, -2.9f);
            m_hitterTrans.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        }
        else
        {
            m_iItemSelect = 3;

            SelectEquipResult();
        }
    }

    public void SelectEquipFive()
    {
        // Same as the others, for slot 4 or item 4, except that opening slot 4 leaves the batter
        // in the default pose at (3.2, 0, 0) with yaw 120.
        if (m_popupMode != POPUP_TYPE.MAX)
            return;

        if (!m_bSubmenu)
        {
            SelectEquip(4);
            m_hitterTrans.transform.position = new Vector3(3.20f, 0.0f, 0.0f);
            m_hitterTrans.transform.rotation = Quaternion.Euler(new Vector3(0, 120, 0));
        }
        else
        {
            m_iItemSelect = 4;

            SelectEquipResult();
        }
    }
    
    public void SelectEquipResult()
    {
        // Needs m_iSubSelect from SelectEquip and m_iItemSelect from the calling button. It either
        // opens the buy popup, whose Yes pushYes handles with the same two indices, or it equips
        // the item, redraws the item list's gauges and changes the batter's model.
        if (IsInvenThisEquip(m_iSubSelect, m_iItemSelect))
        {
            m_popupMode = POPUP_TYPE.POPBUY;
            m_popupType[(int)m_popupMode].SetActive(true);
        }
        else
        {
            ClientData.InventoryData[m_iSubSelect] = m_iItemSelect;
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("t_pow").transform.Find("gauge").transform.Find("gauge1").GetComponent<UISprite>().fillAmount = ClientData.GetPower() * 5.0f;
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("t_con").transform.Find("gauge").transform.Find("gauge1").GetComponent<UISprite>().fillAmount = ClientData.GetContact() * 5.0f;

            m_hitterTrans.transform.GetComponent<PlayerSettingManager>().ChangeCharEquip(m_iSubSelect, m_iItemSelect);
        }
    }

    public void SelectEquip(int index)
    {
        // Fills the item list (diagram1) for slot index, swaps it in for the overview, and records
        // the slot for later item picks.
        m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").GetComponent<TweenPosition>().ResetToBeginning();
        m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").GetComponent<TweenPosition>().PlayForward();
        m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("t_pow").transform.Find("gauge").transform.Find("gauge1").GetComponent<UISprite>().fillAmount = ClientData.GetPower() * 5.0f;
        m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("t_con").transform.Find("gauge").transform.Find("gauge1").GetComponent<UISprite>().fillAmount = ClientData.GetContact() * 5.0f;

        for (int i = 0; i < 5; i++)
        {
            // Icons for all five items of the slot. Example: index 1, row 2 gives "tem2_3".
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_item1").GetComponent<UISprite>().spriteName = "tem" + (index + 1) + "_" + (i + 1);

            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text1").GetComponent<UILabel>().text = ViewText(index, i, 0);
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text2").GetComponent<UILabel>().text = ViewText(index, i, 1);
            m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text3").GetComponent<UILabel>().text = ViewText(index, i, 2);

            // Item 0 costs nothing and shows neither price nor count. Other rows show the price
            // from nEquipGold and the owned count from EquipData at the same index; for example,
            // index 1, row 2 reads index 7 and shows "3000 Gold".
            if (i > 0)
            {
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text4").GetComponent<UILabel>().text = nEquipGold[index * 5 + i].ToString() + " Gold";
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_count").GetComponent<UILabel>().text = ClientData.EquipData[index * 5 + i].ToString();
            }
            else
            {
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_text4").GetComponent<UILabel>().text = string.Empty;
                m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").transform.Find("back").transform.Find("back" + (i + 1)).transform.Find("back_count").GetComponent<UILabel>().text = string.Empty;
            }
        }

        m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram1").gameObject.SetActive(true);
        m_menuType[(int)MENU_TYPE.SETTING].transform.Find("diagram").gameObject.SetActive(false);

        // m_iSubSelect and m_bSubmenu are set last. The SelectEquip buttons then treat their next
        // press as an item pick.
        m_iSubSelect = index;

        m_bSubmenu = true;
    }

    string ViewText(int index, int item, int label)
    {
        // Reads column item * 3 + label of row index, where label 0 is the name, 1 the effect and
        // 2 the third column. Example: (2, 3, 1) reads column 10, "Contact +5%". Valid input is
        // index 0 to 4, item 0 to 4 and label 0 to 2.
        return item_text[index, item * 3 + label];
    }

    public void SetVibrationOn()
    {
        // Stores the flag and redraws the on and off buttons; pushBackButton saves it when leaving
        // the option panel.
        ClientData.Vibration = true;
        ViewVibration();
    }
    public void SetVibrationOff()
    {
        // Same as SetVibrationOn, with the flag cleared.
        ClientData.Vibration = false;
        ViewVibration();
    }

    #endregion

    // 롤백 UI중 첫번째로 생성되어야합니다.
    public override bool IsRootUI()
    {
        return true;
    }
}
