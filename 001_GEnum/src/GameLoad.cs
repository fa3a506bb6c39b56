/*
 * Load returns an IEnumerator for callers to step; GetProgress reports a float.
 */
using System.Collections;

internal interface GameLoad
{
	float GetProgress();

	IEnumerator Load();
}
