/*
 * Holds one static UnityADS instance; the ad test reads its Shown count before and after an
 * interstitial.
 */
using UnityEngine;

public class GsMain : MonoBehaviour {
	static public UnityADS MyUnityADS=new UnityADS();
}
