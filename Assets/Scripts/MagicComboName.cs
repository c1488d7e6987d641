/*
 * Links a combination name to the animation clips that may play for it.
 */
using UnityEngine;

public class MagicComboName  {
    public string MagicComboComponentName;
    public MagicComboAnimation[] magicComboAnimation;
}
