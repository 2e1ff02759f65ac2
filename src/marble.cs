/*
 * Holds a flag marking whether a marble can still score.
 */
using UnityEngine;

public class marble : MonoBehaviour {
	/// <summary>
	/// Cleared on its first scoring trigger entry; the game ends once none stay set.
	/// </summary>
	public bool activeMarble = true;
}
