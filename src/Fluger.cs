/*
 * On any collision, stops the object's animation and hands it to physics, making flugerPart
 * kinematic when IsFluger is set.
 */
using UnityEngine;

public class Fluger : MonoBehaviour {
	
	public Animation animation;		
	
	public bool IsFluger;			
	public Rigidbody2D flugerPart;	
	Vector3 StartPosition;
	public void Awake () {
		StartPosition = gameObject.transform.position;
	
	}
	
	public void OnCollisionEnter2D(Collision2D coll){
		animation.Stop ();
		animation.enabled = false;
		if (IsFluger == true)
			flugerPart.isKinematic = true;
		
		// Rotation is reset to zero before the body becomes dynamic.
		gameObject.transform.rotation = Quaternion.Euler (Vector3.zero);
		
		
		gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

		if (StartPosition != gameObject.transform.position) {
			
			animation.Stop ();
			
		}

	}
	
	
}
