using System;

namespace GEnum
{
	/// <summary>
	/// The value of PlayManager.m_iGameMode: Normal and Challenge count pitches, Redo is the timed
	/// (Speed) mode and Challenge places the targets.
	/// </summary>
	[Serializable]
	public enum GameMode
	{
		Normal,
		Redo,
		Challenge
	}
}
