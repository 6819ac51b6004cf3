using UnityEngine;
using Lean;

/// <summary>
/// On the meteor prefabs: a meteor that lands leaves an explosion, takes one from the shield while it has
/// energy left, else one planet life, and goes back to the pool.
/// </summary>
public class Meteorite : MonoBehaviour {

	Game_Logic gameLogic;

	void Awake(){
		gameLogic = GameObject.Find ("System").GetComponent<Game_Logic> ();
	}

	void OnCollisionEnter2D(Collision2D coll){
		GameObject splash = (GameObject)Instantiate (gameLogic.SplashEffect);
		splash.transform.position = transform.position;

		if (GameData.current_shield_lenght > 0) {
			GameData.current_shield_lenght--;
		} else {
			GameData.current_planet_lives--;
		}

		LeanPool.Despawn (gameObject);
	}
}
