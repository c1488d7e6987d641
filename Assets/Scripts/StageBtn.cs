/*
 * Lists stage buttons: Curtain, Option, Resume and Exit.
 */
using UnityEngine;

public enum StageBtn{
	Curtain, Option, Resume, Exit
}
