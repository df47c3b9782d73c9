/*
 * Spawns maxenemy random enemy prefabs at start, each on a 1000-unit sphere around the generator.
 * They are counted in a static counter shared by every generator.
 */
using UnityEngine;
using System.Collections;

public class EnemyGenerator : MonoBehaviour {

	public GameObject[] enemies;
	public int maxenemy = 5;
	public static int enemycount = 0;
	// Use this for initialization
	void Start () {
		// The count is static, so it keeps its value across scene loads until it is reset here.
		enemycount = 0;
		for (int i = 0; i < maxenemy; i++) {
			Generate();
		}
	}
	
	void Generate(){
		GameObject modenemy = Instantiate(enemies[Random.Range(0, enemies.Length)]) as GameObject;
		Vector3 newpos = transform.position + Random.onUnitSphere * 1000f;
		// Points on the lower half of the sphere are lifted to the generator's height, and no
		// point goes more than 100 above it.
		newpos.y = Mathf.Clamp(newpos.y, transform.position.y, transform.position.y + 100);
		modenemy.transform.position = newpos;
		enemycount++;
	}
	
	IEnumerator spawn(){
		yield return new WaitForSeconds(2f);
		if(enemycount<maxenemy)Generate();
	}
}
