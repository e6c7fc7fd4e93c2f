/*
 * On the first frame the player's capsule touches this object's box collider, asks the chunk
 * generation manager for exactly one new chunk.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{
    public bool oneTrigger = true;

    public ChunkGeneratorTwo chunkGenerationManager;

    CapsuleCollider2D playerCollider;

    BoxCollider2D triggerCollider;

    /// <summary>
    /// Latches after one request, so touching across several frames adds only one chunk.
    /// </summary>
    bool isTriggered;

    void Awake()
    {
        triggerCollider = GetComponent<BoxCollider2D>();
        playerCollider = GameObject.Find("Player").GetComponent<CapsuleCollider2D>();
        chunkGenerationManager = GameObject.Find("Chunk Generation Manager").GetComponent<ChunkGeneratorTwo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (playerCollider.IsTouching(triggerCollider) && isTriggered == false)
        {
            isTriggered = true;
            chunkGenerationManager.GenerateChunk();
        }
    }
}
