/*
 * Two language choices: English, value 0, and Korean, value 1.
 */
using UnityEngine;

public enum Language
{
	English,
	Korean
}
