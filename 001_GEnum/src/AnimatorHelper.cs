/*
 * Returns all animation clips of an Animator's runtime controller, and finds the first clip in an
 * array with an exactly matching name, else null.
 */
using UnityEngine;

public static class AnimatorHelper{
    public static AnimationClip[] GetClips(Animator anim_)
    {
        return anim_.runtimeAnimatorController.animationClips;
    }

	public static AnimationClip FindClip(AnimationClip[] clips_, string name_){
		for (int _i = 0, _clipCount = clips_.Length; _i < _clipCount; ++_i)
		if(clips_[_i].name == name_){
			return clips_[_i];
		}
		return null;
	}
}
