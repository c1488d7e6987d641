/*
 * Holds the list of named magic combinations and their animation clips.
 */
using UnityEngine;

public class MagicComboComponent  {
    public MagicComboName[] magicComboName;
}
