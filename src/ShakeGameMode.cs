/*
 * Inspector settings for one GameMode: a name, time limits, a shake cap, a depletion rate and
 * feature toggles, with no logic of its own.
 */
using UnityEngine;

public class ShakeGameMode : GameMode
{
	public string modeName = "Vanilla";

	public float time = 30.0f;
	public float maxTime = 60.0f;

	public float maxShake = 25.0f;
	public float depletionRate = 2.0f;

	public bool useConsistentShaking = false;
	public bool useCombo = false;
	public bool useBonusTime = false;
	public bool useLevels = false;


}
