// Stand-in for Lean Pool (Lean.LeanPool): spawns clones of a prefab and keeps despawned ones for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
	public static class LeanPool
	{
		static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();
		static Dictionary<GameObject, Stack<GameObject>> despawned = new Dictionary<GameObject, Stack<GameObject>>();

		/// <summary>Reuses a despawned clone of the prefab (activated, sent OnSpawn), or instantiates one.</summary>
		public static GameObject Spawn(GameObject prefab)
		{
			GameObject clone;
			if (despawned.TryGetValue(prefab, out Stack<GameObject> stack) && stack.Count > 0)
			{
				clone = stack.Pop();
				clone.SetActive(true);
			}
			else
			{
				clone = (GameObject)Object.Instantiate(prefab);
				prefabs[clone] = prefab;
			}
			clone.SendMessage("OnSpawn");
			return clone;
		}

		/// <summary>Sends OnDespawn and deactivates the clone for reuse.</summary>
		public static void Despawn(GameObject clone)
		{
			clone.SendMessage("OnDespawn");
			clone.SetActive(false);
			GameObject prefab = prefabs[clone];
			if (!despawned.ContainsKey(prefab)) despawned[prefab] = new Stack<GameObject>();
			despawned[prefab].Push(clone);
		}
	}
}
