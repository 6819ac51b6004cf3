/*
 * Makes the background drift slowly around its start position.
 */
using UnityEngine;
using System.Collections;

public class Background : MonoBehaviour {
	Vector2 startposition;
	public void Awake(){
		startposition = gameObject.transform.position;
		StartCoroutine(BackgroundEffect());
	}
	IEnumerator BackgroundEffect(){
		while (true) {
			// Each frame it eases a small fraction toward a new random point within 0.9
			// horizontally and 0.2 vertically of the start.
			gameObject.transform.position = Vector2.Lerp (gameObject.transform.position, startposition + new Vector2(Random.Range(-0.9f, 0.9f), Random.Range(-0.2f, 0.2f)), Time.deltaTime * 0.1f);
			yield return 0;
		}
	}
}
