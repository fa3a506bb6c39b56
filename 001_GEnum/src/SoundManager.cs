/*
 * Plays, stops and sets the volume of sounds through AudioController, grouped into three
 * categories named Bgm, Effect and Voice. Awake fetches or creates those categories and caches
 * them, so PlaySound depends on Awake having run. PlaySound loads a clip from Resources on first
 * use and registers it as an audio item named "<Category>_<name>". It then sets looping and
 * DestroyOnLoad before playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Cached category objects, filled in Awake; GetAudioCategory picks among them.
    /// </summary>
    AudioCategory m_bgm;
    AudioCategory m_effect;
    AudioCategory m_voice;

    bool isMusicPaused = false;



    #region MonoBehaviour
    // Use this for initialization
    private void Awake()
    {
        // A category that already exists is reused rather than created again.
        m_bgm = AudioController.GetCategory("Bgm");
        if (m_bgm == null)
        {
            m_bgm = AudioController.NewCategory("Bgm");
        }
        m_effect = AudioController.GetCategory("Effect");
        if (m_effect == null)
        {
            m_effect = AudioController.NewCategory("Effect");
        }
        m_voice = AudioController.GetCategory("Voice");
        if (m_voice == null)
        {
            m_voice = AudioController.NewCategory("Voice");
        }
    }
    #endregion

    /// <summary>
    /// 사운드 종료
    /// </summary>
    /// <param name="fadeLength">페이드 시간은 카테고리로만 사용됨</param>
    public void StopSound(eSOUND_CATEGORY category, float fadeLength = 0.1f)
    {
        switch (category)
        {
            case eSOUND_CATEGORY.BGM: AudioController.StopCategory("Bgm", fadeLength); break;
            case eSOUND_CATEGORY.EFFECT: AudioController.StopCategory("Effect", fadeLength); break;
            case eSOUND_CATEGORY.VOICE: AudioController.StopCategory("Voice", fadeLength); break;
            // Any value other than the three categories stops everything, with a 0.1 s fade.
            default: AudioController.StopAll(0.1f); break;
        }
    }

    public void StopSoundAll()
    {
        AudioController.StopAll();
    }

    public void SetSoundVolume(eSOUND_CATEGORY category, float volume = 0f)
    {
        switch (category)
        {
            case eSOUND_CATEGORY.BGM: AudioController.SetCategoryVolume("Bgm", volume); break;
            case eSOUND_CATEGORY.EFFECT: AudioController.SetCategoryVolume("Effect", volume); break;
            case eSOUND_CATEGORY.VOICE: AudioController.SetCategoryVolume("Voice", volume); break;
            // Values outside the three categories set the global volume instead.
            default: AudioController.SetGlobalVolume(volume); break;
        }
    }

    public void SetPause()
    {
        bool bSetting = false;
        if (bSetting != isMusicPaused)
        {
            isMusicPaused = bSetting;
            if (isMusicPaused)   
            {
                AudioController.PauseAll(0.1f);
            }
            else
            {
                AudioController.UnpauseAll(0.1f);
            }
        }
    }


    /// <summary>
    /// 사운드 플레이
    /// </summary>
    /// <param name="category">카테고리</param>
    /// <param name="name">사운드파일명</param>
    /// <param name="bLoop">루프 여부</param>
    /// <param name="bPathType">폴더 이원화</param>
    /// <param name="bDestory">지울 것인가      (bgm 은 한개만 유지하고자 false)</param>
    public void PlaySound(eSOUND_CATEGORY category, string name, bool bLoop = false, bool bPathType = false, bool bDestory = true)
    {
        // 효과음
        string path = "Data/Sound";
        // Example: EFFECT with the name "Hit" gives the item name "Effect_Hit" and the path
        // Data/Sound/Effect/Effect_Hit, or Sound/Effect/Effect_Hit when bPathType is true.
        string bufName = GetAudioCategoryStr(category) + "_" + name;

        if (bPathType == true)
            path = "Sound";

        AudioCategory audioCategory = GetAudioCategory(category);

        // Keeping a bgm (bDestory false) first stops the bgm category, then removes its items so
        // only the new track stays. The count is read before the loop, and index 0 is removed on
        // each pass.
        if (category == eSOUND_CATEGORY.BGM && bDestory == false)
        {
            StopSound(category);

            for (int i = 0, count = audioCategory.AudioItems.Length; i < count; i++)
                AudioController.RemoveAudioItem(audioCategory.AudioItems[0].Name);
        }

        // The clip is loaded only the first time; later calls reuse the registered item.
        if (AudioController.GetAudioItem(bufName) == null)
        {
            // 오디오 아이템 업어서 로드
            string audioFilePath = path + "/" + GetAudioCategoryStr(category) + "/" + bufName;
            var loadAsset = Resources.Load(audioFilePath);
            // A missing clip ends the call silently, with nothing played.
            if (loadAsset == null)
                return;

            AudioController.AddToCategory(audioCategory, loadAsset as AudioClip, bufName);
        }

        // Loop and DestroyOnLoad are set on every call, so a reused item takes the flags of the
        // latest call.
        if (!bLoop)
            AudioController.GetAudioItem(bufName).Loop = AudioItem.LoopMode.DoNotLoop;
        else
            AudioController.GetAudioItem(bufName).Loop = AudioItem.LoopMode.LoopSequence;

        AudioController.GetAudioItem(bufName).DestroyOnLoad = bDestory;
        AudioController.Play(bufName);
    }

    private AudioCategory GetAudioCategory(eSOUND_CATEGORY category)
    {
        switch (category)
        {
            case eSOUND_CATEGORY.BGM: return m_bgm;
            case eSOUND_CATEGORY.EFFECT: return m_effect;
            case eSOUND_CATEGORY.VOICE: return m_voice;
        }

        // Any other value falls back to the bgm category.
        return m_bgm;
    }

    private string GetAudioCategoryStr(eSOUND_CATEGORY category)
    {
        switch (category)
        {
            case eSOUND_CATEGORY.BGM: return "Bgm";
            case eSOUND_CATEGORY.EFFECT: return "Effect";
            case eSOUND_CATEGORY.VOICE: return "Voice";
        }

        return string.Empty;
    }

    public bool IsPlaying(string name)
    {
        // Takes the registered item name, so sounds started by PlaySound are found under the
        // prefixed form, such as "Effect_Hit".
        return AudioController.IsPlaying(name);
    }

    #region 진동
    public void SetVibration()
    {
        bool isOn = false;

        if (isOn)
        {
            Handheld.Vibrate();
        }
    }
    #endregion
}
