/*
 * Each GenerateChunk call places one new chunk chunkHeight below the current one. It cycles
 * through chunkPrefabs until maxScreens chunks have been placed, then places finalChunk on every
 * later call.
 */
using UnityEngine;

public class ChunkGeneratorTwo : MonoBehaviour
{
    public GameObject[] chunkPrefabs;

    public GameObject previousChunk;

    public GameObject currentChunk;

    public GameObject finalChunk;

    public int chunkPrefabIndex;

    public int screensPassed;

    public int maxScreens;

    public float chunkHeight;

    public void GenerateChunk()
    {
        Debug.Log("Generate");
        // Past the limit screensPassed stops growing, so every further call adds another final
        // chunk.
        if (screensPassed >= maxScreens)
        {
            previousChunk = currentChunk;
            currentChunk = Instantiate(finalChunk, previousChunk.transform.position - new Vector3(0f, chunkHeight, 0f), Quaternion.identity, null);
        }
        else
        {
            // The index grows before it is used, so a starting index of 0 places prefab 1 first.
            chunkPrefabIndex = chunkPrefabIndex + 1;
            screensPassed = screensPassed + 1;
            // Wraps the index: with 3 prefabs, index 2 becomes 3 and resets to 0.
            if (chunkPrefabIndex > chunkPrefabs.Length - 1)
            {
                chunkPrefabIndex = 0;
            }
            previousChunk = currentChunk;
            currentChunk = Instantiate(chunkPrefabs[chunkPrefabIndex], previousChunk.transform.position - new Vector3(0f, chunkHeight, 0f), Quaternion.identity, null);
        }
    }
}
