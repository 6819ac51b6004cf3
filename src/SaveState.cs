using UnityEngine;

/// <summary>
/// Remembers where the listed objects stand when the scene loads, and puts them back for a new run.
/// </summary>
public class SaveState : MonoBehaviour {

	public GameObject[] Objects;

	Vector3[] positions;
	Quaternion[] rotations;
	bool[] kinematic;

	void Awake(){
		positions = new Vector3[Objects.Length];
		rotations = new Quaternion[Objects.Length];
		kinematic = new bool[Objects.Length];
		for (int i = 0; i < Objects.Length; i++) {
			positions[i] = Objects[i].transform.position;
			rotations[i] = Objects[i].transform.rotation;
			Rigidbody2D body = Objects[i].GetComponent<Rigidbody2D>();
			if (body != null) {
				kinematic[i] = body.isKinematic;
			}
		}
	}

	/// <summary>
	/// Each object goes back where it stood, its body at rest and kinematic as it was.
	/// </summary>
	public void RestorePositions(){
		for (int i = 0; i < Objects.Length; i++) {
			Objects[i].transform.position = positions[i];
			Objects[i].transform.rotation = rotations[i];
			Rigidbody2D body = Objects[i].GetComponent<Rigidbody2D>();
			if (body != null) {
				body.velocity = Vector2.zero;
				body.angularVelocity = 0f;
				body.isKinematic = kinematic[i];
			}
		}
	}
}
