/*
 * Moves a car back and forth between minX and maxX, facing its sprite the way it travels.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	
	public bool moveLeft;
	public float scaleFactor = 1;
	public float speed = 20;
	public float minX = -2.8f;
	public float maxX = +2.8f;

	public void Update() {
		Vector2 tempForce = Vector2.zero;
		if (moveLeft == true)
			tempForce = new Vector2 (-1, 0);
		else
			tempForce = new Vector2 (1, 0);
		
		// Velocity is scaled by deltaTime, so at 60 fps with speed 20 the car moves about 0.33
		// units per second.
		gameObject.GetComponent<Rigidbody2D>().velocity = tempForce * Time.deltaTime *speed;

		// Random.Range with equal bounds returns that bound, so this is a plain threshold at maxX.
		if (gameObject.transform.position.x > Random.Range(maxX, maxX)) {
			moveLeft = true;
		}
		if (gameObject.transform.position.x < Random.Range(minX, minX)) {
			moveLeft = false;
		}
		Flip();
	}
	/// <summary>
	/// A negative x scale mirrors the sprite while moving left.
	/// </summary>
	public void Flip () {
		if (moveLeft == true)
			gameObject.transform.localScale = new Vector3 (-scaleFactor, scaleFactor, scaleFactor);
		else 
			gameObject.transform.localScale = new Vector3 (scaleFactor, scaleFactor, scaleFactor);
	}
	
	
}
