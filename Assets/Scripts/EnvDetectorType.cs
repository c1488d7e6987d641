/*
 * Lists three environment detector kinds: ladybug, box and car.
 */
using UnityEngine;

public enum EnvDetectorType{
	ladybug, box, car  
};
