/*
 * Runs three endless coroutines, all started in Start, that clone prefabs on timers. Enemies and
 * pickups go to a lane at z 0 to 3, and only where no collider lies within 0.35 units; planes get
 * a random height, depth and texture. Game progress shortens the enemy and plane waits and, past
 * 0.2, gives enemies a random roll velocity.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Spawner : MonoBehaviour
{
	public GameObject pickup;
	public GameObject enemy;
	public GameObject plane;
	public float pickupInterval = 1.0f;
	public float enemyInterval = 2.0f;
	public float planeInterval = 10.0f;
	public Texture[] planeTex;
	public void Start()
	{
		StartCoroutine(DoEnemySpawns());
		StartCoroutine(DoPickupSpawns());
		StartCoroutine(DoPlaneSpawns());
	}
	private IEnumerator DoEnemySpawns()
	{
		while (true)
		{
 			float progress = Game.instance.GetProgress();
			Vector3 position = enemy.transform.position;
			int i;
  			// If all ten tries hit an occupied lane, i ends at 10 and this cycle spawns no enemy.
  			for (i = 0; i < 10; i++) // try to spawn ten times
 			{
				int spawnLane = UnityEngine.Random.Range(0, 4);
				position.z = spawnLane;
				if (CheckValidSpawn(position))
				{
					break;
				}
			}
			if (i < 10)
			{
				var clone = (GameObject)Instantiate(enemy);
				clone.transform.position = position;
				if (progress > 0.2f)
				{
					// At progress 0.5 the roll velocity is drawn from 0 to 250.1.
					float rollVel = UnityEngine.Random.Range(0, 0.1f + 500 * progress); // more mayhem when advanced
					Enemy enemyScript = (Enemy)clone.GetComponent(typeof(Enemy));
					enemyScript.rollVel = rollVel;
				}
			}
			// With enemyInterval 2 and progress 1, the wait is 0.1 seconds, varied by ±10%.
			yield return new WaitForSeconds(enemyInterval * (1.0f  -  progress * 0.95f) * UnityEngine.Random.Range(0.9f, 1.1f));
		}
	}
	private IEnumerator DoPickupSpawns()
	{
		while (true)
		{
			int spawnLane = UnityEngine.Random.Range(0, 4);
			Vector3 position = pickup.transform.position;
			position.z = spawnLane;
			// There is only one try per cycle, so a blocked lane skips this pickup.
			if (CheckValidSpawn(position))
			{
				var clone = (GameObject)Instantiate(pickup);
				clone.transform.position = position;
			}
			yield return new WaitForSeconds(pickupInterval);
		}
	}
	private IEnumerator DoPlaneSpawns()
	{
		while (true)
		{
			Vector3 position = new Vector3(17, UnityEngine.Random.Range(-4f, 12f), UnityEngine.Random.Range(4, 7));
			var clone = (GameObject)Instantiate(plane);
			clone.transform.position = position;
			clone.renderer.material.mainTexture = planeTex[UnityEngine.Random.Range(0, planeTex.Length)];
			yield return new WaitForSeconds(planeInterval * (1.0f - Game.instance.GetProgress() * 0.4f));
		}
	}
	private bool CheckValidSpawn(Vector3 pos)
	{
		if (Physics.CheckSphere(pos, 0.35f))
			return false;
		return true;
	}
	public void Main()
	{
	}
}
