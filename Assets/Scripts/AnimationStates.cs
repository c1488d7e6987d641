/*
 * Names four animation phases, from start through playing and looping to end.
 */
using UnityEngine;

public enum AnimationStates{
	AnimationStart, AnimationPlaying, AnimationLooping, AnimationEnd
}
