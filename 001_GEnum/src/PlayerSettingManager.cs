/*
 * Builds a baseball character GameObject from a loaded prefab, gives it an animator controller,
 * and sets up its equipment and uniform meshes by turning child objects on or off and swapping
 * their materials by name. CreatePlayer and CreateMenuPlayer build resource paths from
 * path_CharRes, path_Data and tempPath[_key] and load them through LoadingManager. They then
 * attach this component and call SetCharEquipment, which runs RemoveCharEquip and then
 * ChangeCharUniform with all-zero settings. Every equipment method walks the direct children of
 * m_Trans and matches their names. The position of a name in str_inventory picks the material name
 * at the same index in the uniform arrays.
 */
using UnityEngine;
 
/// <summary>
/// Added at runtime to each spawned character by the static factories below, so each instance works
/// only on the hierarchy of the GameObject it sits on.
/// </summary>
public class PlayerSettingManager : BaseContainer {
    /// <summary>
    /// The value picks the animator controller, the prefab name, whether the avatar is replaced,
    /// whether springs run and which equipment pieces stay visible. MAX has no case in any switch:
    /// GetAniControlPath gives an empty string, GetPrefabName falls back to "Character_Prefabs",
    /// and ChangeCharUniform does nothing.
    /// </summary>
    public enum PLAYERTYPE
    {
        TOOTA_BATTER = 0,
        TOOTA_PITCHER = 1,
        DEFENCE = 2,        //수비형
        RUNNER = 3,         //준족형
        CATCHER = 4,        //포수형
        OUTGAME = 5,
        MAX,
    }

    /// <summary>
    /// Only GetBoneName reads this. MAX maps to null there.
    /// </summary>
    public enum BONETYPE
    {
        HAND_LEFT = 0,
        HAND_RIGHT,
        MAX,
    }

    /// <summary>
    /// Each equipment method resets this to m_Trans before it walks the children, so no method
    /// relies on a value left by an earlier call. For batter and pitcher only, SetCharEquipment
    /// leaves it pointing at the left ball bone afterwards.
    /// </summary>
    private Transform m_charEquipParent; // 캐릭터 장비 파츠가 있는 부모

    public AttachMesh m_attachMesh;

    /// <summary>
    /// Path parts are joined with slashes into paths under a Character_Resources/Data root, for
    /// example "Character_Resources/Data/CH_00001_Yagu/Batter".
    /// </summary>
    static string path_CharRes = "Character_Resources";
    static string path_Data = "Data";
    /// <summary>
    /// Indexed directly by _key, so _key must be 0 or 1; any other value throws
    /// IndexOutOfRangeException before anything is loaded.
    /// </summary>
    static string[] tempPath =
    {
        "CH_00000_Basic",
        "CH_00001_Yagu",
    };

        #region Equipment

        // Equipment 
        string[] str_inventory = {"Ch_ArmguardL", "Ch_ArmguardR", "Ch_Hit_batL", "Ch_Hit_batR", "hittercap_F_L", 
	        "Ch_Hit_GloveL","Ch_Hit_GloveR","Ch_hit_guardL","Ch_hit_guardR","Ch_P_GloveL","Ch_P_GloveR","ch_Pit_cap",
        "CH_Pants", "CH_SHirt", "Ch_ShoesL", "Ch_ShoesR", "hittercap_F_R",
        "ch_CatcherGlove_L","ch_CatcherGlove_R","catcher_gard low","CH_pants2","CH_socks", "arms_low","CH_Shirt Arm"};

        /// <summary>
        /// For CATCHER, RemoveCharEquip hides only these six pieces instead of the whole inventory,
        /// so every other child keeps the active state it already had.
        /// </summary>
        string[] str_catcher = { "arms_low", "Ch_ArmguardL", "Ch_ArmguardR", "ch_CatcherGlove_R", "CH_pants2", "CH_socks" };

        /// <summary>
        /// The three uniform arrays line up by index with str_inventory: child "CH_Pants" at index
        /// 12 gets "ch_pants", "pantsB" or "pantsc". Each uniform array has 27 entries against 24
        /// inventory names. Indices 24 to 26 are reached only through the explicit
        /// GetCharMaterial(24/25/26) calls in ChangeCharUniform.
        /// </summary>
        string[] str_uniform_a = {"CH_hit_armguard","CH_hit_armguard","Ch_bat","Ch_bat","Ch_hitcap","Ch_hitglove","Ch_hitglove","Ch_hit_footguard","Ch_hit_footguard","ch_pitglove","ch_pitglove","ch_pitcap",
            "ch_pants","ch_shirt_1","ch_shoes","ch_shoes","Ch_hitcap","catcher_glove_styleA","catcher_glove_styleA","Catcherguard","ch_pants_2","ch_socks","Ch_arms","ch_shirt_1","ch_shirt_2","Catcherguard","catcher_glove_styleA"};
        string[] str_uniform_b = { "arm_guardB", "arm_guardB", "Ch_bat", "Ch_bat", "Hitter_capB", "hittergloveB", "hittergloveB", "foot giardstylrB", "foot giardstylrB", "pgloveB", "pgloveB", "pitcher_capB", 
           "pantsB", "shirtB_1", "shoesB", "shoesB", "Hitter_capB", "catchergloveB", "catchergloveB", "catcher_guardB", "ch_pants_2", "ch_socks", "Ch_arms", "shirtB_1", "shirtB_2", "catcher_guardB" ,"catchergloveB"};
        string[] str_uniform_c = { "arm_guardc", "arm_guardc", "Ch_bat", "Ch_bat", "Hitter_capc", "hitterglovec", "hitterglovec", "foot giardstylrc", "foot giardstylrc", "pglovec", "pglovec", "pitcher_capc", 
           "pantsc", "shirtc_1", "shoesc", "shoesc", "Hitter_capc", "catcherglovec", "catcherglovec", "catcher_guardc", "ch_pants_2", "ch_socks", "Ch_arms", "shirtc_1", "shirtc_2", "catcher_guardc" ,"catcherglovec"};

        #endregion
        #region 메서드

        /// <summary>
        /// The four lifecycle overrides only forward to BaseContainer and add no behaviour of their
        /// own.
        /// </summary>
        protected override void Init()
        {
            base.Init();
        }

        protected override void Open()
        {
            base.Open();
        }

        protected override void Quit()
        {
            base.Quit();
        }

        protected override void Loop()
        {
            base.Loop();
        }

	    /// <summary>
	    /// Only the batter and pitcher controllers follow _key. The other types always read from
	    /// tempPath[0]: CATCHER shares the "Defence_Basic" controller and OUTGAME shares
	    /// "Runner_Basic". For example, TOOTA_PITCHER with key 1 gives ".../CH_00001_Yagu/Pitcher".
	    /// </summary>
	    static string GetAniControlPath(PLAYERTYPE _type, int _key)
	    {
		    string res = string.Empty;

		    switch (_type)
		    {
		    case PLAYERTYPE.TOOTA_BATTER: res = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[_key], "Batter");break;
		    case PLAYERTYPE.TOOTA_PITCHER: res = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[_key], "Pitcher"); break;
		    case PLAYERTYPE.DEFENCE: res = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[0], "Defence_Basic");break;
		    case PLAYERTYPE.RUNNER: res = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[0], "Runner_Basic"); break;
            case PLAYERTYPE.CATCHER: res = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[0], "Defence_Basic"); break;
		    case PLAYERTYPE.OUTGAME: res = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[0], "Runner_Basic"); break;
		    }

		    return res;
	    }

	    /// <summary>
	    /// True for exactly the four types whose prefab is "Character_Prefabs". For these,
	    /// CreatePlayer borrows the avatar from "Original_Model".
	    /// </summary>
	    static bool IsAvatarChange(PLAYERTYPE _type)
	    {
		    bool res = false;

		    switch (_type)
		    {
		    case PLAYERTYPE.DEFENCE: 
		    case PLAYERTYPE.RUNNER: 
		    case PLAYERTYPE.CATCHER:
		    case PLAYERTYPE.OUTGAME:
			    res = true; 
			    break;
		    }

		    return res;
	    }

	    /// <summary>
	    /// The trailing return covers MAX and any out-of-range cast, so a name is always returned.
	    /// </summary>
	    static string GetPrefabName(PLAYERTYPE _type)
	    {
		    switch (_type)
		    {
		    case PLAYERTYPE.TOOTA_BATTER:
		    case PLAYERTYPE.TOOTA_PITCHER:
			    return "Character_Generic";
		    case PLAYERTYPE.DEFENCE:
		    case PLAYERTYPE.RUNNER:
		    case PLAYERTYPE.CATCHER:
		    case PLAYERTYPE.OUTGAME:
			    return "Character_Prefabs";
		    }

		    return "Character_Prefabs";
	    }

	    /// <summary>
	    /// Requires the loaded prefab to carry an Animator. The prefab folder follows _key for
	    /// every type, while the controller and avatar folders follow _key only as
	    /// GetAniControlPath and IsAvatarChange allow.
	    /// </summary>
	    public static GameObject CreatePlayer(PLAYERTYPE _type, int _key, Transform _parent = null)
	    {
		    // load prefab
		    string path = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[_key], GetPrefabName(_type));
		    GameObject playerGo = BaseSingleton<LoadingManager>.GetInstance().LoadAtPathGameObject(path);

		    // Position and scale are set in the parent's local space, but rotation is set in world
		    // space, so the character faces world-forward whatever the parent's rotation is.
		    if (_parent)
		    {
			    Transform trans = playerGo.transform;
			    trans.SetParent(_parent);
			    trans.localPosition = Vector3.zero;
			    trans.rotation = Quaternion.identity;
			    trans.localScale = Vector3.one;
		    }

		    // set animator
		    Animator animator = playerGo.GetComponent<Animator>();

            // The loaded asset is cast with "as", so an asset that is not a
            // RuntimeAnimatorController assigns null to the animator.
            path = GetAniControlPath(_type, _key);
            animator.runtimeAnimatorController = BaseSingleton<LoadingManager>.GetInstance().LoadAtPath(path) as RuntimeAnimatorController;

            if (IsAvatarChange(_type))
		    {
			    // The avatar always comes from tempPath[0], even when the prefab was loaded from
			    // tempPath[1].
			    path = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[0], "Original_Model");
			    GameObject avatarObject = BaseSingleton<LoadingManager>.GetInstance().LoadAtPath(path) as GameObject;
			    animator.avatar = avatarObject.GetComponent<Animator>().avatar;
		    }

		    // apply component
		    var comp = playerGo.AddComponent<PlayerSettingManager>();
		    // The currentMesh registry is cleared, and then one single-slot Renderer array is
		    // registered for each EQUIP_PARTS value from GLOVE up to EQUIP_MAX (exclusive), keyed
		    // by the enum member's name.
		    comp.m_attachMesh = playerGo.AddComponent<AttachMesh>();
		    comp.m_attachMesh.currentMesh.Clear();
            for (GEnum.EQUIP_PARTS i = GEnum.EQUIP_PARTS.GLOVE; i < GEnum.EQUIP_PARTS.EQUIP_MAX; i++)
		    {
			    comp.m_attachMesh.Set(i.ToString(), new Renderer[1]);
		    }

		    // Runs after AttachMesh is set up. It toggles and retextures the prefab's child meshes
		    // for this type.
		    comp.SetCharEquipment(_type);

		    // Each helper component is added only when absent, so a prefab that already carries
		    // one does not get a second copy.
		    if (playerGo.GetComponent<FxController>() == null)
		    {
			    playerGo.AddComponent<FxController>();
		    }

		    if (playerGo.GetComponent<CameraAnimationEvent>() == null)
		    {
			    playerGo.AddComponent<CameraAnimationEvent>();
		    }

		    if (playerGo.GetComponent<TimeScaleTool>() == null)
		    {
			    playerGo.AddComponent<TimeScaleTool>();
		    }

		    // Springs are touched only when the prefab already has a SpringManager. They are
		    // turned on for RUNNER and DEFENCE and off for every other type.
		    var springComp = playerGo.GetComponent<SpringMgr.SpringManager>();
		    if (springComp != null)
		    {
			    springComp.enabled = SpringApplyCheck(_type);
		    }

		    return playerGo;
	    }

	    /// <summary>
	    /// Uses the same load, parent and controller steps as CreatePlayer, but skips the avatar
	    /// swap, the AttachMesh slots, the helper components and the spring toggle. Only the
	    /// component and SetCharEquipment are applied.
	    /// </summary>
	    public static GameObject CreateMenuPlayer(PLAYERTYPE _type, int _key, Transform _parent = null)
	    {
		    string path = StringUTIL.Format("{0}/{1}/{2}/{3}", path_CharRes, path_Data, tempPath[_key], GetPrefabName(_type));
		    GameObject playerGo = BaseSingleton<LoadingManager>.GetInstance().LoadAtPathGameObject(path);

		    if (_parent)
		    {
			    Transform trans = playerGo.transform;
			    trans.SetParent(_parent);
			    trans.localPosition = Vector3.zero;
			    trans.rotation = Quaternion.identity;
			    trans.localScale = Vector3.one;
		    }

		    // set animator
		    Animator animator = playerGo.GetComponent<Animator>();
		    path = GetAniControlPath(_type, _key);
            animator.runtimeAnimatorController = BaseSingleton<LoadingManager>.GetInstance().LoadAtPath(path) as RuntimeAnimatorController;
            
		    var comp = playerGo.AddComponent<PlayerSettingManager>();
		    comp.SetCharEquipment(_type);

		    return playerGo;
	    }

		#endregion

		#region Spring Check

		/// <summary>
		/// Decides only SpringManager.enabled in CreatePlayer.
		/// </summary>
		static bool SpringApplyCheck(PLAYERTYPE _playerType)
		{
			bool res = false;

			switch(_playerType)
			{
			case PLAYERTYPE.RUNNER: 
			case PLAYERTYPE.DEFENCE:
				res = true; 
					break;
			}

			return res;
		}

		#endregion

		#region CharEquipment Methods

    /// <summary>
    /// 캐릭터 장비들 끄기
    /// </summary>
    public void RemoveCharEquip(PLAYERTYPE playerType)
    {
        // The order of steps matters: first hide, then hide the alternate heads, then re-show the
        // base clothes, then re-show pieces for each type. A later SetActive(true) overrides an
        // earlier hide on the same child.
        m_charEquipParent = m_Trans;

        // Every type except CATCHER hides all 24 inventory pieces. CATCHER hides only the six in
        // str_catcher.
        if (playerType != PLAYERTYPE.CATCHER)
        {
            for (int i = 0; i < m_charEquipParent.childCount; i++)
            {
                for (int j = 0; j < str_inventory.Length; j++)
                {
                    if (m_charEquipParent.GetChild(i).name == str_inventory[j])
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_charEquipParent.childCount; i++)
            {
                for (int j = 0; j < str_catcher.Length; j++)
                {
                    if (m_charEquipParent.GetChild(i).name == str_catcher[j])
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }

        // Ch_headB and Ch_headC are hidden here. ChangeCharUniform later picks the head from its
        // face argument.
        for (int i = 0; i < m_charEquipParent.childCount; i++)
        {
            if (m_charEquipParent.GetChild(i).name == "Ch_headB" || m_charEquipParent.GetChild(i).name == "Ch_headC")
            {
                m_charEquipParent.GetChild(i).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < m_charEquipParent.childCount; i++)
        {
            for (int j = 0; j < str_inventory.Length; j++)
            {
                // Indices 12 to 15 are CH_Pants, CH_SHirt, Ch_ShoesL and Ch_ShoesR, so these base
                // clothes end up visible for every type.
                if (m_charEquipParent.GetChild(i).name == str_inventory[12] ||
                    m_charEquipParent.GetChild(i).name == str_inventory[13] ||
                    m_charEquipParent.GetChild(i).name == str_inventory[14] ||
                    m_charEquipParent.GetChild(i).name == str_inventory[15])
                {
                    m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                    break;
                }
            }
        }



        // The indices name the pieces shown again. Batter gets Ch_ArmguardL, Ch_hit_guardL,
        // Ch_Hit_batL, hittercap_F_L and both Ch_Hit_Glove pieces. Pitcher and Defence get
        // Ch_P_GloveL and ch_Pit_cap. Runner gets hittercap_F_L and both hit gloves. CATCHER and
        // OUTGAME show nothing extra here.
        switch (playerType)
        {
            case PLAYERTYPE.TOOTA_BATTER:
                for (int i = 0; i < m_charEquipParent.childCount; i++)
                {
                    if ((m_charEquipParent.GetChild(i).name == str_inventory[0]) || (m_charEquipParent.GetChild(i).name == str_inventory[7]))
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                    }
                    else if ((m_charEquipParent.GetChild(i).name == str_inventory[2]) || (m_charEquipParent.GetChild(i).name == str_inventory[4]))
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                    }
                    else if ((m_charEquipParent.GetChild(i).name == str_inventory[5]) || (m_charEquipParent.GetChild(i).name == str_inventory[6]))
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                    }
                }
                break;
            case PLAYERTYPE.TOOTA_PITCHER:
            case PLAYERTYPE.DEFENCE:
                for (int i = 0; i < m_charEquipParent.childCount; i++)
                {
                    if ((m_charEquipParent.GetChild(i).name == str_inventory[9]) || (m_charEquipParent.GetChild(i).name == str_inventory[11]))
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                    }
                }
                break;
            case PLAYERTYPE.RUNNER:
                for (int i = 0; i < m_charEquipParent.childCount; i++)
                {
                    if ((m_charEquipParent.GetChild(i).name == str_inventory[4]))
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                    }
                    else if ((m_charEquipParent.GetChild(i).name == str_inventory[5]) || (m_charEquipParent.GetChild(i).name == str_inventory[6]))
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Type picks the folder and the name array: 0 gives UniformA with str_uniform_a, 1 gives
    /// Uniformc with str_uniform_c, and 2 gives UniformB with str_uniform_b. Any other Type returns
    /// null. UniformNumber must be 0 to 26, or the array index throws. Resources.Load returns null
    /// when no asset is found at the path.
    /// </summary>
    public Material GetCharMaterial(int UniformNumber, int Type)
    {
        Material charMaterial = null;

        switch (Type)
        {
            case 0:
                charMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/UniformA/Materials/" + str_uniform_a[UniformNumber], typeof(Material));
                break;
            case 1:
                charMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/Uniformc/Materials/" + str_uniform_c[UniformNumber], typeof(Material));
                break;
            case 2:
                charMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/UniformB/Materials/" + str_uniform_b[UniformNumber], typeof(Material));
                break;
        }

        return charMaterial;
    }

    /// <summary>
    /// Equip 0 to 4 picks the bat, cap, armguard, glove or footguard prefix. The file suffix is
    /// Type + 1, so Equip 0 with Type 0 loads "CH_bat_1". An Equip outside 0 to 4 returns null.
    /// </summary>
    public Material GetItemMaterial(int Equip, int Type)
    {
        Material itemMaterial = null;

        switch (Equip)
        {
            case 0:
                itemMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/Item/Materials/CH_bat_" + (Type + 1), typeof(Material));
                break;
            case 1:
                itemMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/Item/Materials/CH_hit_cap_" + (Type + 1), typeof(Material));
                break;
            case 2:
                itemMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/Item/Materials/CH_hit_armguard_" + (Type + 1), typeof(Material));
                break;
            case 3:
                itemMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/Item/Materials/CH_hit_glove_" + (Type + 1), typeof(Material));
                break;
            case 4:
                itemMaterial = (Material)Resources.Load("Character_Resources/Data/CH_00001_Yagu/Item/Materials/CH_hit_footguard_" + (Type + 1), typeof(Material));
                break;
        }

        return itemMaterial;
    }

    /// <summary>
    /// The material index for each slot comes from ClientData.InventoryData[0..4], in the same
    /// Equip order as GetItemMaterial. Only Ch_Hit_batL, hittercap_F_L, Ch_ArmguardL, both
    /// Ch_Hit_Glove pieces and Ch_hit_guardL are retextured. The right-hand counterparts in
    /// str_inventory are left unchanged.
    /// </summary>
    public void ChangeAllEquip(int Uniform)
    {
        m_charEquipParent = m_Trans;

        for (int i = 0; i < m_charEquipParent.childCount; i++)
        {
            if (m_charEquipParent.GetChild(i).name == "Ch_Hit_batL")
            {
                // Each matched child must have a Renderer, or the material assignment throws
                // NullReferenceException.
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
				render.material = GetItemMaterial(0, ClientData.InventoryData[0]);
            }
            else if (m_charEquipParent.GetChild(i).name == "hittercap_F_L")
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
				render.material = GetItemMaterial(1, ClientData.InventoryData[1]); 
            }
            else if (m_charEquipParent.GetChild(i).name == "Ch_ArmguardL")
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
				render.material = GetItemMaterial(2, ClientData.InventoryData[2]);
            }
            else if (m_charEquipParent.GetChild(i).name == "Ch_Hit_GloveL" || m_charEquipParent.GetChild(i).name == "Ch_Hit_GloveR")
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
				render.material = GetItemMaterial(3, ClientData.InventoryData[3]);
            }
            else if (m_charEquipParent.GetChild(i).name == "Ch_hit_guardL")
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
				render.material = GetItemMaterial(4, ClientData.InventoryData[4]);
            }
        }
    }

    /// <summary>
    /// 캐릭터 장비 세팅
    /// </summary>
    public void ChangeCharEquip(int Equip, int Type)
    {
        // Retextures only the children that belong to the given Equip slot, using the same
        // name-to-slot mapping as ChangeAllEquip. Slot 3 covers both hit gloves, so both change
        // together.
        m_charEquipParent = m_Trans;

        for (int i = 0; i < m_charEquipParent.childCount; i++)
        {
            if (m_charEquipParent.GetChild(i).name == "Ch_Hit_batL" && Equip == 0)
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                render.material = GetItemMaterial(Equip, Type);
            }
            else if (m_charEquipParent.GetChild(i).name == "hittercap_F_L" && Equip == 1)
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                render.material = GetItemMaterial(Equip, Type);
            }
            else if (m_charEquipParent.GetChild(i).name == "Ch_ArmguardL" && Equip == 2)
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                render.material = GetItemMaterial(Equip, Type);
            }
            else if (m_charEquipParent.GetChild(i).name == "Ch_Hit_GloveL" && Equip == 3)
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                render.material = GetItemMaterial(Equip, Type);
            }
            else if (m_charEquipParent.GetChild(i).name == "Ch_Hit_GloveR" && Equip == 3)
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                render.material = GetItemMaterial(Equip, Type);
            }
            else if (m_charEquipParent.GetChild(i).name == "Ch_hit_guardL" && Equip == 4)
            {
                Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                render.material = GetItemMaterial(Equip, Type);
            }

        }

    }

    /// <summary>
    /// OUTGAME and MAX fall outside the switch and leave the character unchanged. team % 3 picks
    /// the material set for the clothes, while uniform % 3 picks it for the catcher pieces. A
    /// negative team or uniform gives a negative remainder, which GetCharMaterial maps to a null
    /// material.
    /// </summary>
    public void ChangeCharUniform(PLAYERTYPE playerType, int team, int uniform, int shirts, int pants, int face)
    {
        m_charEquipParent = m_Trans;

        bool active = false;

        switch (playerType)
        {
            case PLAYERTYPE.TOOTA_BATTER:
            case PLAYERTYPE.TOOTA_PITCHER:
            case PLAYERTYPE.DEFENCE:
            case PLAYERTYPE.RUNNER:
            case PLAYERTYPE.CATCHER:
                //캐릭터 팀에 따른 의상 색깔 변경
                for (int i = 0; i < m_charEquipParent.childCount; i++)
                {
                    // str_inventory has no duplicate names, so each child matches at most one j.
                    // That j becomes the index into the uniform array, for example "CH_SHirt" (13)
                    // with team 4 gives Type 1 and "shirtc_1".
                    for (int j = 0; j < str_inventory.Length; j++)
                    {
                        if (m_charEquipParent.GetChild(i).name == str_inventory[j])
                        {
                            Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                            render.material = GetCharMaterial(j, team % 3);
                        }
                    }

                    if (m_charEquipParent.GetChild(i).name == "CH_SHirt" || m_charEquipParent.GetChild(i).name == "CH_Shirt Arm")
                    {
                        // With uniform 1, both shirt pieces are overwritten by index 24, the "_2"
                        // shirt material of the same team set. Any other uniform keeps index 13 or
                        // 23.
                        if (uniform == 1)
                        {
                            Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                            render.material = GetCharMaterial(24, team % 3);
                        }
                    }
                }

                //하의 반팔, 긴팔
                if (pants == 0)
                {
                    active = true;
                }
                else
                {
                    active = false;
                }

                for (int i = 0; i < m_charEquipParent.childCount; i++)
                {
                    if (m_charEquipParent.GetChild(i).name == "CH_Pants")
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(active);
                    }
                    else if (m_charEquipParent.GetChild(i).name == "CH_pants2" || m_charEquipParent.GetChild(i).name == "CH_socks")
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(!active);
                    }
                }

                //상의 반팔, 긴팔
                if (shirts == 0)
                {
                    active = true;
                }
                else
                {
                    active = false;
                }

                for (int i = 0; i < m_charEquipParent.childCount; i++)
                {
                    if (m_charEquipParent.GetChild(i).name == "CH_Shirt Arm")
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(active);
                    }
                    else if (m_charEquipParent.GetChild(i).name == "arms_low")
                    {
                        m_charEquipParent.GetChild(i).gameObject.SetActive(!active);
                    }
                }

                for (int i = 0; i < m_charEquipParent.childCount; i++)
                {
                    // face 0, 1 and 2 show Ch_head01, Ch_headB and Ch_headC and hide the other
                    // two. Any other value leaves every head as it was.
                    switch (face)
                    {
                        case 0:
                            if (m_charEquipParent.GetChild(i).name == "Ch_headB" || m_charEquipParent.GetChild(i).name == "Ch_headC")
                            {
                                m_charEquipParent.GetChild(i).gameObject.SetActive(false);
                            }
                            else if (m_charEquipParent.GetChild(i).name == "Ch_head01")
                            {
                                m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                            }
                            break;
                        case 1:
                            if (m_charEquipParent.GetChild(i).name == "Ch_head01" || m_charEquipParent.GetChild(i).name == "Ch_headC")
                            {
                                m_charEquipParent.GetChild(i).gameObject.SetActive(false);
                            }
                            else if (m_charEquipParent.GetChild(i).name == "Ch_headB")
                            {
                                m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                            }
                            break;
                        case 2:
                            if (m_charEquipParent.GetChild(i).name == "Ch_head01" || m_charEquipParent.GetChild(i).name == "Ch_headB")
                            {
                                m_charEquipParent.GetChild(i).gameObject.SetActive(false);
                            }
                            else if (m_charEquipParent.GetChild(i).name == "Ch_headC")
                            {
                                m_charEquipParent.GetChild(i).gameObject.SetActive(true);
                            }

                            break;
                    }
                }

                // Only CATCHER gets the guard (index 25) and catcher glove (index 26) materials.
                // These are picked by uniform rather than team, so with uniform 0 they always come
                // from the UniformA set.
                if (playerType == PLAYERTYPE.CATCHER)
                {
                    for (int i = 0; i < m_charEquipParent.childCount; i++)
                    {
                        if (m_charEquipParent.GetChild(i).name == "catcher_gard low")
                        {
                            Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                            render.material = GetCharMaterial(25, uniform % 3);
                        }
                        else if (m_charEquipParent.GetChild(i).name == "ch_CatcherGlove_L" || m_charEquipParent.GetChild(i).name == "ch_CatcherGlove_R")
                        {
                            Renderer render = m_charEquipParent.GetChild(i).gameObject.GetComponent<Renderer>();
                            render.material = GetCharMaterial(26, uniform % 3);
                        }
                    }
                }

                break;
        }

    }

    /// <summary>
    /// 캐릭터 장비 세팅
    /// </summary>
    public void SetCharEquipment(PLAYERTYPE playerType)
    {
        // With all-zero arguments, ChangeCharUniform applies team set UniformA, no shirt override,
        // CH_Pants and "CH_Shirt Arm" visible, and head Ch_head01. Its pants and sleeve toggles
        // therefore override what RemoveCharEquip set for those pieces.
        RemoveCharEquip(playerType);
        ChangeCharUniform(playerType, 0, 0, 0, 0, 0);

        // Only the batter and pitcher cases store the left ball bone in m_charEquipParent. For the
        // other types the field keeps m_Trans from the walks above.
        switch (playerType)
        {
            case PLAYERTYPE.TOOTA_BATTER:
                m_charEquipParent = Common.GetBoneTrans(m_Trans, GetBoneName(BONETYPE.HAND_LEFT));
                break;
            case PLAYERTYPE.TOOTA_PITCHER:
                m_charEquipParent = Common.GetBoneTrans(m_Trans, GetBoneName(BONETYPE.HAND_LEFT));
                break;
            case PLAYERTYPE.DEFENCE:
                Common.GetBoneTrans(m_Trans, GetBoneName(BONETYPE.HAND_LEFT));
                break;
            case PLAYERTYPE.RUNNER:
                Common.GetBoneTrans(m_Trans, GetBoneName(BONETYPE.HAND_LEFT));
                break;
            case PLAYERTYPE.CATCHER:
                Common.GetBoneTrans(m_Trans, GetBoneName(BONETYPE.HAND_LEFT));
                break;
        }
    }

    /// <summary>
    /// The names must match bones under m_Trans exactly for Common.GetBoneTrans to find them. MAX
    /// returns null.
    /// </summary>
    string GetBoneName(BONETYPE boneType)
    {
        switch (boneType)
        {
            case BONETYPE.HAND_LEFT: 
                return "DCver2 L Ball Bone";
            case BONETYPE.HAND_RIGHT: 
                return "DCver2 R Ball Bone";
        }

        return null;
    }

        #endregion
}
