using UnityEngine;

public class SpawnFollow : MonoBehaviour
{
    public Transform playerTrans;    
    // Update is called once per frame
    void Update()
    {
        // Follows only the player's height in local space, with z always set to 0.
        transform.localPosition = new Vector3(transform.localPosition.x, playerTrans.localPosition.y, 0);
    }
}
