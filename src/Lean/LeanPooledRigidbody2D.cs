using UnityEngine;

namespace Lean
{
	/// <summary>This component automatically resets the Rigidbody2D when it's despawned. NOTE: This component must be attached to the spawned prefab for it to work.</summary>
	[RequireComponent(typeof(Rigidbody2D))]
	public class LeanPooledRigidbody2D : MonoBehaviour
	{
		protected virtual void OnSpawn()
		{
		}

		protected virtual void OnDespawn()
		{
			var rigidbody = GetComponent<Rigidbody2D>();

			rigidbody.velocity        = Vector2.zero;
			// Rigidbody2D rotates about one axis only, so its angular velocity is a single float.
			rigidbody.angularVelocity = 0.0f;
		}
	}
}
