using UnityEngine;

/// <summary>
/// Holds tuning curves set in the Inspector as public fields.
/// </summary>
public class Constants : MonoBehaviour {
	public AnimationCurve TimeSmall;		// Curve of small meteorite spawn
	public AnimationCurve SpeedSmallMeteorite;	// Curve of small meteorite move speed
	
	public AnimationCurve ShieldAlpha;
}
