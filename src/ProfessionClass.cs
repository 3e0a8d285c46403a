using System;

/*
	This class represents professions of players.
*/

[Serializable]
public class ProfessionClass {
	/// <summary>
	/// Name compared against the case labels in ApplyIcon, so spelling must match exactly.
	/// </summary>
	public string profession;
	/// <summary>
	/// Whether this profession can still be chosen.
	/// </summary>
	public bool isAvailable;
}
