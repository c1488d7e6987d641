/*
 * Names the game scenes; ItemPageController switches to ShowStage after a confirmed selection.
 */
using UnityEngine;

public enum GameScene{
	MainScene, ShowStage, Init
}
