// Stand-in for the Unity engine's physics (UnityEngine): bodies, boxes and collisions; Host moves them each frame.
namespace UnityEngine
{
	public enum ForceMode2D { Impulse = 1 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += force / mass;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	/// <summary>A box of this size around its object's position.</summary>
	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Falls()
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			return body != null && !body.isKinematic;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}
}
