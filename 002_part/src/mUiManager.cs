using UnityEngine;

public enum DialogType
{
	/// <summary>
	/// ItemPage is zero, the default value of an unassigned DialogType.
	/// </summary>
	ItemPage,
	HideAll,
}

public enum DialogMovementType
{
	MoveTo,
	Hide
}
