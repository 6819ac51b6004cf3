// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): renderer effects,
// here empty behaviours that can be switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : MonoBehaviour
	{
	}

	public class BlurOptimized : MonoBehaviour
	{
	}
}
