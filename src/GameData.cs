/*
 * A static sound-off flag shared by every screen; the play prompt prints Sound on or off from it.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	static public bool IsSoundOff;
}
