/*
 * Scales a sprite every frame, also in the editor, so it covers the whole orthographic camera
 * view.
 */
using UnityEngine;

// ============================================================================
// Attach to background GameObjects with a SpriteRenderer.
// ============================================================================

[ExecuteInEditMode]
[RequireComponent (typeof(SpriteRenderer))]
public class FitToCamera : MonoBehaviour
{
	public delegate void OrientationChanged();
	public static event OrientationChanged OnOrientationChanged;

	private SpriteRenderer _image;
	private bool _wide;

	private void Start ()
	{
		_image = GetComponent<SpriteRenderer>();
		_wide = Screen.width > Screen.height;
	}

	public void Update ()
	{
		double cameraHeight = Camera.main.orthographicSize * 2.0 ;
		// Width follows from height and screen aspect: orthographicSize 5 on 1920x1080 gives
		// height 10 and width about 17.78.
		double cameraWidth =  cameraHeight / Screen.height * Screen.width; 

		float spriteWidth = 	_image.sprite.bounds.size.x;
		float spriteHeight = 	_image.sprite.bounds.size.y;

		float scaleX = (float)(cameraHeight / spriteHeight);
		float scaleY = (float)(cameraWidth / spriteWidth);
		// The larger factor wins so both dimensions are covered and the other is cropped; a 10x10
		// sprite there gets 1.778.
		float finalScale = scaleY > scaleX ? scaleY : scaleX;
		
		transform.localScale = new Vector3(finalScale, finalScale, 1f);
	}
}
