/*
 * After StartGame, spawns one bubble prefab every bubbleSpawnrate seconds at a randomly chosen
 * spawn point, with no end condition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleSpawning : MonoBehaviour
{
    public GameObject bubblePrefab;

    public GameObject[] bubbleSpawnPoints;

    public float bubbleSpawnrate;
    int randBubbleSpawnIndex;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void StartGame(){
        StartCoroutine(SpawnBubble());
    }
    IEnumerator SpawnBubble(){
        yield return new WaitForSeconds(bubbleSpawnrate);
        // Integer Random.Range excludes the upper bound, so with three points the index is 0, 1 or
        // 2.
        randBubbleSpawnIndex = Random.Range(0, bubbleSpawnPoints.Length);
        Instantiate(bubblePrefab, bubbleSpawnPoints[randBubbleSpawnIndex].transform.position, Quaternion.identity);
        // Each run starts a fresh coroutine after spawning, which keeps the loop going.
        StartCoroutine(SpawnBubble());
    }
}
