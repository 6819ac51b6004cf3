/*
 * Removes a spawned explosion after DestroyTime seconds and applies the global Sound_Logic mute to
 * its sound.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

	public AudioSource source;
	
	public float DestroyTime = 0.7f;
	void Awake(){
		StartCoroutine (DestroySelf());
		if(source != null){
			source.mute = Sound_Logic.mute;
		}
	}
	IEnumerator DestroySelf(){
		yield return new WaitForSeconds (DestroyTime);
		Destroy (gameObject);
	}
}
