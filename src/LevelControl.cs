/*
 * Declares an empty static LoadLevel; calling it has no effect.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using Spine;
using AnimationState = Spine.AnimationState;
using Random = UnityEngine.Random;

public class LevelControl
{
	public static void LoadLevel (){
	}
}
