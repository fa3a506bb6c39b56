/*
 * Arbitrates Time.timeScale among effects by priority. A caller claims a SCALETYPE with an owner
 * object, and only the matching type and owner may change the scale. EndTimeScaleType releases the
 * claim and restores the base game speed.
 */
using UnityEngine;
public static class TimeScaleManager
{
    /// <summary>
    /// The priority band is the value divided by 1000: DEPTH01 entries are band 1, DEFENCECAMERA is
    /// band 2, and TESTSCALE and SHAKECAM_HIT are band 3.
    /// </summary>
    public enum SCALETYPE
    {
        NONE = 0,

        DEPTH01 = 1000,
        STORYNEXT = DEPTH01 + 1,
        STORYSKIP = DEPTH01 + 2,
        EFFECTCAM = DEPTH01 + 3,
        ANIEVENT = DEPTH01 + 4,
        ANIEVENT2 = DEPTH01 + 5,
        ANIEVENT3 = DEPTH01 + 6,

        DEPTH02 = 2000,
        DEFENCECAMERA = DEPTH02 + 1,

        DEPTH03 = 3000,        
        TESTSCALE = DEPTH03 + 1,
        SHAKECAM_HIT = DEPTH03 + 2,
        MAX = DEPTH03 + 3
    }
    
    static SCALETYPE scaleType;
    static UnityEngine.Object checkObect = null;
    static float baseScale = 1.0f;   // 게임의 Base 속도
    // 반드시 EndTimeScaleType 해주세요
    public static void SetTimeScaleType(SCALETYPE _type, UnityEngine.Object _ref = null)
    {
        if (scaleType == SCALETYPE.NONE)
        {
            scaleType = _type;
            checkObect = _ref;
            return;
        }
        else
        {
            // A claim from a lower band is ignored and a higher band takes over. For example,
            // DEFENCECAMERA (2001) replaces STORYNEXT (1001), but not the other way round.
            if ((int)scaleType / 1000 > (int)_type / 1000)
                return;
            else if ((int)scaleType / 1000 < (int)_type / 1000)
            {
                scaleType = _type;
                checkObect = _ref;
            }
            else
            {
                if (scaleType == _type)
                {
                    // Claiming the same type again with no owner resets the scale to baseScale and
                    // keeps the current owner.
                    if (_ref == null)
                        UnityEngine.Time.timeScale = baseScale;
                    else
                    {   
                        scaleType = _type;
                        checkObect = _ref;
                    }                        
                    return;
                }
                else
                {
                    scaleType = _type;
                    checkObect = _ref;
                    return;
                }   
            }          
        }
    }
    public static void SetTimeScaleValue(SCALETYPE _type, float _val, UnityEngine.Object _ref = null)
    {
        if (scaleType != _type)
            return;

        // The owner must match too, so a caller that lost the claim cannot change the scale.
        if (checkObect != _ref)
            return;

        // 타임 스케일 보정
        UnityEngine.Time.timeScale = baseScale * _val;
     }
    public static void EndTimeScaleType(SCALETYPE _type, UnityEngine.Object _ref = null)
    {
        if (scaleType != _type)
            return;

        if (checkObect != _ref)
            return;

        checkObect = null;
        scaleType = SCALETYPE.NONE;

        UnityEngine.Time.timeScale = baseScale;
    }
    public static SCALETYPE GetNowType()
    {
        return scaleType;
    }

    public static bool ScaleAble()
    {
        if (scaleType == SCALETYPE.NONE)
            return true;

        return false;
    }

    public static void SetGameSpeedScale(float _val)
    {
        // Rescales the current timeScale by the ratio of speeds, so an active effect keeps its
        // factor. With base 1 and timeScale 0.5, setting 2 gives 1.0.
        UnityEngine.Time.timeScale = (_val / baseScale) * UnityEngine.Time.timeScale;
        baseScale = _val;
    }

    public static float GetGameSpeed()
    {
        return baseScale;
    }
}
