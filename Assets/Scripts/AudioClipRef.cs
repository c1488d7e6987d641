using UnityEngine;

public class AudioClipRef {
	
	// Index into AudioController.soundClips of the button click.
	public const int btnClick = 24;
}
