/*
 * On collision, turns an object into a dynamic physics body, hiding a rocket's fire effects once
 * it has moved and optionally stopping its animation.
 */
using UnityEngine;

public class OnBam : MonoBehaviour {

public bool IsRocket; 		
	
public GameObject Fire_1;	
public GameObject Fire_2;

Vector3 StartPosition;
public bool disableanimation;

public Animation animation;
public void Awake(){
	StartPosition = gameObject.transform.position;

	}
	
			
			public void OnCollisionEnter2D(Collision2D coll){
				// A rocket still at its start position keeps its fires active.
				if (IsRocket == true && StartPosition != gameObject.transform.position) {


			if (Fire_1 != null) {
				Fire_1.SetActive (false);
			}
			if (Fire_2 != null) {
				Fire_2.SetActive (false);
			}
		}

				// The animation is only stopped when disableanimation is set.
				if(disableanimation == true){
					animation.Stop();
					animation.enabled = false;
				}
				gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
			}
			}
