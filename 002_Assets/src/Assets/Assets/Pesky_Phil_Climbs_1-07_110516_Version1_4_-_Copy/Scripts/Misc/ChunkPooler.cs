/*
 * Streams level chunks along negative z from a fixed set of objects, keeping at most three active.
 * Awake can shuffle every entry after the first. Update waits a brief delay before InitChunks lays
 * out chunk 0 and the start chunk. After that it places the next chunk 40 units further whenever
 * the player nears the last one, and resets and hides the oldest. Restart restores the initial
 * layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ChunkPooler : MonoBehaviour {
	private Queue<Transform> activePool;
	public Transform[] chunkPrefab;
	private Transform[] chunkPool;
	private Transform player;
	private Transform lastChunk;
	private int chunk;
	private int nextChunk;
	public int startChunk;
	public bool generateRandomely;
	private bool hasMeshed;
	private float meshTimer = 0.01f;


	private void InitChunks() {
		for(int c = 0; c < chunkPool.Length; c++) {
			chunkPool[c].gameObject.SetActive(true);
		}
		for(int c = 0; c < chunkPool.Length; c++) {
			// Only chunk 0 and the start chunk stay shown; the rest wait to be streamed in.
			if(c != 0 && c != startChunk) {
				chunkPool[c].gameObject.SetActive(false);
			} else {
				activePool.Enqueue(chunkPool[c]);

				if(c == startChunk) {
					chunkPool[c].position = new Vector3 (0, 0, -40);
					lastChunk = chunkPool[c];
				}
			} 
		}
	}

	private void Awake()
	{
		if(startChunk == 0) {
			startChunk = 1;
		}

		chunkPool = new Transform[chunkPrefab.Length];
		activePool = new Queue<Transform>();
		

		if(generateRandomely) {
			List<Transform> allChunks = new List<Transform>();

			// Index 0 is left out, so the first chunk keeps its slot; the others are drawn without
			// repetition into a random order.
			for(int index = 1; index < chunkPrefab.Length; index++) {
				allChunks.Add(chunkPrefab[index]);
			}

			for(int index = 1; index < chunkPrefab.Length; index++) {
				int rand = UnityEngine.Random.Range(0, allChunks.Count);
				chunkPrefab[index] = allChunks[rand];
				allChunks.RemoveAt(rand);
			}
		}

		for(int index = 0; index < chunkPool.Length; index++) {
			// Entries are used as they are, without making copies.
			chunkPool[index] = chunkPrefab[index];
			chunkPool[index].gameObject.SetActive(false);
		}

		UnityEngine.Random.InitState(DateTime.Now.Millisecond);
		player = GameObject.FindGameObjectWithTag("Player").transform;
		nextChunk = startChunk;
		if(nextChunk > chunkPrefab.Length - 1) {
			nextChunk = 0;
		}
	}

	public void Restart() {
		activePool.Clear();

		for(int index = 0; index < chunkPool.Length; index++) {
			ChunkResetter cr = chunkPool[index].GetComponent<ChunkResetter>();
			cr.Restart();
			if(index != 0 && index != startChunk) {
				chunkPool[index].position = new Vector3(0, 0, 0);
				chunkPool[index].gameObject.SetActive(false);
			} else {
				chunkPool[index].gameObject.SetActive(true);
				activePool.Enqueue(chunkPool[index]);

				if(index == startChunk) {
					chunkPool[index].position = new Vector3 (0, 0, -40);
					lastChunk = chunkPool[index];
				} else {
					chunkPool[index].position = new Vector3(0, 0, 0);
				}
			}
		}

		nextChunk = startChunk;
		if(nextChunk > chunkPrefab.Length - 1) {
			nextChunk = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(!hasMeshed) {
			meshTimer -= Time.deltaTime;
			if(meshTimer <= 0) {
				hasMeshed = true;
				InitChunks();
			}
			return;
		}

		// With lastChunk at z -40 this fires once the player's z drops below -5. The new chunk
		// goes to -80, the next trigger is at -45, and so on.
		if (player.position.z < lastChunk.position.z + 35) {
			nextChunk ++;
			if(nextChunk > chunkPrefab.Length - 1) {
				nextChunk = 0;
			}
			chunkPool[nextChunk].gameObject.SetActive(true);

			activePool.Enqueue(chunkPool[nextChunk]);
			
			chunkPool[nextChunk].position = lastChunk.position + new Vector3(0, 0, -40);
			lastChunk = chunkPool[nextChunk];

			// Example with five chunks and start 1: the queue is [0,1] and becomes [0,1,2]. Adding
			// chunk 3 makes four, so chunk 0 is reset and hidden.
			if(activePool.Count > 3) {
				Transform inactiveChunk = activePool.Dequeue();
				ChunkResetter cr = inactiveChunk.GetComponent<ChunkResetter>();
				cr.Restart();
				inactiveChunk.gameObject.SetActive(false);
			}
		}
	}
}
