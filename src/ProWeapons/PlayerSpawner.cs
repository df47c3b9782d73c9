/*
 * Spawns the player prefab once and locks the cursor. A left click locks it again after it has
 * been released.
 */
using UnityEngine;

namespace ProWeapons
{
	public class PlayerSpawner : MonoBehaviour
	{
		public GameObject prefab;

		void Start ()
		{
			if (prefab) Instantiate(prefab);
			Screen.lockCursor = true;
		}
		
		void Update ()
		{
			if (Input.GetMouseButtonDown(0)) Screen.lockCursor = true;
		}
	}
}
