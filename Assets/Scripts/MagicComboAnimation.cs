/*
 * Names one animation clip that can play for a magic combination.
 */
using UnityEngine;

public class MagicComboAnimation  {
    public string animationClip;
}
