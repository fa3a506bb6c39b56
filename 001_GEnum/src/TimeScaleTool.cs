/*
 * Drives Time.timeScale from AnimationCurves under the ANIEVENT claim of TimeScaleManager.
 * TimeControl or TimeAction picks a curve and claims the type. Update then feeds the curve value
 * each frame and releases the claim once the duration has passed.
 */
using System.Globalization;
using UnityEngine;

public class TimeScaleTool : MonoBehaviour {

    public AnimationCurve[] curve;

    AnimationCurve playingCurve;
    float scalingTime;
    float passedTime;
    
    float applyTime;

    bool b_TimeControl = false;
    
    //Use this for initialization
    void Start()
    {
       
    }
    
    public void TimeControl(string _val)
    {
        if (curve == null)
            return;

        // Expects "index,seconds"; for example, "2,1.5" plays curve 2 over 1.5 seconds.
        // Non-numeric parts make Parse throw FormatException.
        var str = _val.Split(',');

        var idx = int.Parse(str[0]);
        var time = float.Parse(str[1], CultureInfo.InvariantCulture);

        if (curve.Length - 1 < idx)
        {
            return;
        }

        if (curve[idx] == null)
            return;

        playingCurve = curve[idx];

        scalingTime = time;

        passedTime = 0;
        b_TimeControl = true;
        TimeScaleManager.SetTimeScaleType(TimeScaleManager.SCALETYPE.ANIEVENT, this);
    }

    public void TimeAction(int idx)
    {
        if (curve == null)
            return;

        int i = idx;

        if (curve.Length - 1 < i)
        {
            return;
        }

        if (curve[i] == null)
            return;

        playingCurve = curve[i];

        // Duration is the time of the curve's last key, and Update reads this curve at elapsed
        // seconds rather than at a 0-1 fraction.
        scalingTime = playingCurve.keys[playingCurve.keys.Length - 1].time;

        passedTime = 0;
        b_TimeControl = false;
       TimeScaleManager.SetTimeScaleType(TimeScaleManager.SCALETYPE.ANIEVENT, this);
    }
    // Update is called once per frame
    void Update()
    {
        if (playingCurve != null)
        {
            if (passedTime < scalingTime)
            {
                // Time.deltaTime is scaled by the timeScale this component sets, so at a scale of
                // 0.5 the curve advances at half real speed.
                passedTime += Time.deltaTime;

                if (b_TimeControl)
                    applyTime = playingCurve.Evaluate(passedTime / scalingTime);
                else
                    applyTime = playingCurve.Evaluate(passedTime);

                // The floor keeps the scale above zero. At zero, Time.deltaTime would be 0 and
                // passedTime would never reach scalingTime.
                if (applyTime < 0.01f)
                    applyTime = 0.01f;

                TimeScaleManager.SetTimeScaleValue(TimeScaleManager.SCALETYPE.ANIEVENT, applyTime, this);
            }
            else
            {
                
                TimeScaleManager.EndTimeScaleType(TimeScaleManager.SCALETYPE.ANIEVENT, this);
                playingCurve = null;
            }
        }

    }

    void OnDestroy()
    {
        // Releases the claim only if this component still holds it, so destroying it mid-curve
        // restores baseScale.
        TimeScaleManager.EndTimeScaleType(TimeScaleManager.SCALETYPE.ANIEVENT, this);
    }
}
