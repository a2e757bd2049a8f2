// Stand-in for the PathologicalGames spawn pool: pools registered by name; Spawn reuses a
// despawned instance of the prefab or clones it, Despawn deactivates an instance for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> ();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = string.Empty;
		public Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		readonly List<Transform> instances = new List<Transform> ();

		void Awake ()
		{
			// In this stub an empty poolName is registered as it is, while the real SpawnPool
			// derives a name from its GameObject.
			PoolManager.Pools[poolName] = this;
		}

		public Transform Spawn (string prefabName, Vector3 pos, Quaternion rot)
		{
			return Take (prefabName, transform, pos, rot, false);
		}

		public Transform Spawn (string prefabName, Transform parent)
		{
			return Take (prefabName, parent, Vector3.zero, Quaternion.identity, true);
		}

		Transform Take (string prefabName, Transform parent, Vector3 pos, Quaternion rot, bool local)
		{
			string cloneName = prefabName + "(Clone)";
			Transform t = instances.Find (i => i && !i.gameObject.activeSelf && i.gameObject.name == cloneName);
			if (t == null) {
				GameObject prefab = prefabs[prefabName];
				prefab.SetActive (false);
				t = ((GameObject)Instantiate (prefab)).transform;
				prefab.SetActive (true);
				instances.Add (t);
			}
			t.parent = parent;
			if (local) {
				t.localPosition = pos;
				t.localRotation = rot;
			} else {
				t.position = pos;
				t.rotation = rot;
			}
			t.gameObject.SetActive (true);
			return t;
		}

		public void Despawn (Transform instance)
		{
			instance.gameObject.SetActive (false);
		}
	}
}
