using UnityEngine;

namespace Lean
{
	/// <summary>This component automatically resets the Rigidbody when it's despawned. NOTE: This component must be attached to the spawned prefab for it to work.</summary>
	[RequireComponent(typeof(Rigidbody))]
	public class LeanPooledRigidbody : MonoBehaviour
	{
		protected virtual void OnSpawn()
		{
		}

		/// <summary>
		/// Zeroing both velocities keeps a reused instance from carrying its last motion into the
		/// next spawn.
		/// </summary>
		protected virtual void OnDespawn()
		{
			var rigidbody = GetComponent<Rigidbody>();

			rigidbody.velocity        = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
