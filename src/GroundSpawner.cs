/*
 * Builds an endless track of ground pieces laid end to end along x, drawing pieces from one of
 * several difficulty pools. Start shuffles the first pool and starts SpawnGround, which moves up a
 * level when the current level's piece quota runs out and then calls MainSpawn to place one piece
 * with the spawn method for that level. Each spawn method puts the prefab at spawnPos, sets a
 * bridge at the piece's end point and moves spawnPos past it. NewSpawn starts the next spawn only
 * when the ground it is given is the newest tracked piece and no spawn is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundSpawner : MonoBehaviour 
{

	public GameObject[] easyGrounds = new GameObject[0];
	public GameObject[] medGrounds = new GameObject[0];
	public GameObject[] qHardGrounds = new GameObject[0];
	public GameObject[] hardGrounds = new GameObject[0];
	public GameObject[] vHardGrounds = new GameObject[0];
	public GameObject[] insGrounds = new GameObject[0];

	/// <summary>
	/// Piece quota for each level, indexed by curLevel; curpieceCount counts down from the entry
	/// for the current level.
	/// </summary>
	public int[] numberOfPieces = new int[6];
	public int curpieceCount;

	public GameObject bridge;
	/// <summary>
	/// Only x is read: each bridge sits 2.21 to the right of a piece's end point, at a fixed
	/// height.
	/// </summary>
	Vector3 bridgeOffset = new Vector3(2.21f, -0.5441208f, 0);

	/// <summary>
	/// Gap from one piece's end point to the x where the next piece spawns.
	/// </summary>
	float groundDistance = 23.46f;
	public int groundIndex;

	public int curLevel;
	public GameObject curGround;
	Vector3 spawnPos = new Vector3(0, 0, -7);
	/// <summary>
	/// False while a spawn is pending. SpawnGround clears it and the spawn method sets it again, so
	/// NewSpawn ignores calls that arrive in between.
	/// </summary>
	bool canSpawn = true;

	/// <summary>
	/// Most recent spawned pieces, oldest first. MainSpawn trims the list to four so that NewSpawn
	/// can compare against the newest piece.
	/// </summary>
	List<GameObject> availableGrounds = new List<GameObject>();

	// Use this for initialization
	void Start () 

	{
		ShuffleArray<GameObject>(easyGrounds);
		curpieceCount = numberOfPieces[curLevel];
		StartCoroutine("SpawnGround");
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	IEnumerator SpawnGround()
	{
		canSpawn = false;
		if (curpieceCount == 0)
		{
			// With six entries and curLevel 3, the test is 5 > 4, so the level rises to 4 if
			// numberOfPieces[4] > 0. At curLevel 4 the test is 5 > 5, so the level stays at 4 and
			// its quota repeats.
			if (numberOfPieces.Length - 1 > curLevel + 1 && numberOfPieces[curLevel + 1] > 0)
			{
				curLevel++;
			}
			// Shuffles the pool for the level now in effect even when the level did not change, so
			// a repeated level plays in a new order. Levels 5 and up get no shuffle.
			if (curLevel == 0)
			{
				ShuffleArray<GameObject>(easyGrounds);
			} else if (curLevel == 1)
			{
				ShuffleArray<GameObject>(medGrounds);

			} else if (curLevel == 2)
			{
				ShuffleArray<GameObject>(qHardGrounds);
			} else if (curLevel == 3)
			{
				ShuffleArray<GameObject>(hardGrounds);
			} else if (curLevel == 4)
			{
				ShuffleArray<GameObject>(vHardGrounds);
			}
			// Restarts reading at the front of the newly shuffled pool and reloads the quota.
			groundIndex = 0;
			curpieceCount = numberOfPieces[curLevel];
			
		}
		// Suspends the coroutine so that MainSpawn runs on a later frame.
		yield return new WaitForSeconds(0);
		MainSpawn();
	}

	public void NewSpawn(GameObject grd)
	{
		// An empty list also matches, because IndexOf gives -1 and Count - 1 is -1.
		if (availableGrounds.IndexOf(grd) == availableGrounds.Count - 1
		    && canSpawn)
		{
			StartCoroutine("SpawnGround");
		}
	}

	void MainSpawn()
	{
		// The first piece always comes from the easy pool, whatever curLevel is.
		if (availableGrounds.Count == 0)
		{
			SpawnEasy();
		} else if (curLevel == 0)
		{
			SpawnEasy();
		} else if (curLevel == 1)
		{
			SpawnMedium();
		} else if (curLevel == 2)
		{
			SpawnQHard();
		} else if (curLevel == 3)
		{
			SpawnFrom(hardGrounds);
		} else if (curLevel == 4)
		{
			SpawnFrom(vHardGrounds);
		}
		curpieceCount -= 1;
		// After a fifth piece is added, the count is 5 and the oldest entry leaves the list. The
		// entry leaves only the list; the piece itself is not destroyed here.
		if (availableGrounds.Count > 4)
		{
			availableGrounds.RemoveAt(0);
		}
	}

	void SpawnEasy()
	{
		curGround = Instantiate(easyGrounds[groundIndex], spawnPos, Quaternion.identity) as GameObject;
		availableGrounds.Add(curGround);
		// The EndPoint child places the bridge and the next spawn. With the end point at x = 10,
		// the bridge goes to 12.21 and spawnPos.x becomes 33.46. Without an end point, spawnPos
		// stays put and the next piece lands on the same spot.
		Transform endPointTransform = curGround.transform.FindChild("EndPoint");
		GameObject endPoint = endPointTransform != null ? endPointTransform.gameObject : null;
		if (endPoint != null)
		{
			endPoint.transform.parent = null;
			Instantiate(bridge, new Vector3(endPoint.transform.position.x + bridgeOffset.x, -0.5044575f, 0), Quaternion.identity);
			spawnPos.x = endPoint.transform.position.x + groundDistance;
			Destroy(endPoint);
		} else
		{
			Debug.LogError("No End Point was found for " + curGround.name);
		}

		// Reopens NewSpawn and steps to the next entry of the pool.
		canSpawn = true;
		groundIndex += 1;
	}

	/// <summary>
	/// Does the same steps as SpawnEasy, using medGrounds.
	/// </summary>
	void SpawnMedium()
	{
		curGround = Instantiate(medGrounds[groundIndex], spawnPos, Quaternion.identity) as GameObject;
		availableGrounds.Add(curGround);
		Transform endPointTransform = curGround.transform.FindChild("EndPoint");
		GameObject endPoint = endPointTransform != null ? endPointTransform.gameObject : null;
		if (endPoint != null)
		{
			endPoint.transform.parent = null;
			Instantiate(bridge, new Vector3(endPoint.transform.position.x + bridgeOffset.x, -0.5044575f, 0), Quaternion.identity);
			spawnPos.x = endPoint.transform.position.x + groundDistance;
			Destroy(endPoint);
		} else
		{
			Debug.LogError("No End Point was found for " + curGround.name);
		}

		canSpawn = true;
		groundIndex += 1;
	}

	/// <summary>
	/// Does the same steps as SpawnEasy, using qHardGrounds.
	/// </summary>
	void SpawnQHard()
	{
		curGround = Instantiate(qHardGrounds[groundIndex], spawnPos, Quaternion.identity) as GameObject;
		availableGrounds.Add(curGround);
		Transform endPointTransform = curGround.transform.FindChild("EndPoint");
		GameObject endPoint = endPointTransform != null ? endPointTransform.gameObject : null;
		if (endPoint != null)
		{
			endPoint.transform.parent = null;
			Instantiate(bridge, new Vector3(endPoint.transform.position.x + bridgeOffset.x, -0.5044575f, 0), Quaternion.identity);
			spawnPos.x = endPoint.transform.position.x + groundDistance;
			Destroy(endPoint);
		} else
		{
			Debug.LogError("No End Point was found for " + curGround.name);
		}

		canSpawn = true;
		groundIndex += 1;
	}

	/// <summary>
	/// Does the same steps as SpawnEasy for whichever pool it is given.
	/// </summary>
	void SpawnFrom(GameObject[] grounds)
	{
		curGround = Instantiate(grounds[groundIndex], spawnPos, Quaternion.identity) as GameObject;
		availableGrounds.Add(curGround);
		Transform endPointTransform = curGround.transform.FindChild("EndPoint");
		GameObject endPoint = endPointTransform != null ? endPointTransform.gameObject : null;
		if (endPoint != null)
		{
			endPoint.transform.parent = null;
			Instantiate(bridge, new Vector3(endPoint.transform.position.x + bridgeOffset.x, -0.5044575f, 0), Quaternion.identity);
			spawnPos.x = endPoint.transform.position.x + groundDistance;
			Destroy(endPoint);
		} else
		{
			Debug.LogError("No End Point was found for " + curGround.name);
		}

		canSpawn = true;
		groundIndex += 1;
	}

	/// <summary>
	/// Range(0, i) with ints excludes i, so an element never stays in place; with arr = {a,b}, r
	/// is always 0 and the result is {b,a}.
	/// </summary>
	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = UnityEngine.Random.Range(0, i);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
}
