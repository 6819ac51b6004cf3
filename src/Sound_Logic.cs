using UnityEngine;

public class Sound_Logic : MonoBehaviour {

	/// <summary>
	/// Set by the sound button; GameUI_Logic shows it on the icons and each Explosion reads it for its sound.
	/// </summary>
	public static bool mute;
}
