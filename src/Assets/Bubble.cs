/*
 * Each spawned bubble gives the player 5 oxygen and plays a pop sound on the first frame the
 * player's capsule touches it, then destroys itself; if it is never touched, it destroys itself
 * after despawnTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bubble : MonoBehaviour
{
    public float despawnTime;

    public AudioSource bubblePop;

    Oxygen oxygen;

    CapsuleCollider2D playerCollider;

    CircleCollider2D triggerCollider;

    /// <summary>
    /// Set on first touch so the pop and the oxygen are applied only once.
    /// </summary>
    bool isTriggered;
    void Awake()
    {
        oxygen = GameObject.Find("Oxygen Manager").GetComponent<Oxygen>();
        triggerCollider = GetComponent<CircleCollider2D>();
        playerCollider = GameObject.Find("Player").GetComponent<CapsuleCollider2D>();
        bubblePop = GameObject.Find("BUBBLE POP").GetComponent<AudioSource>();
        // The despawn timer starts here, so the bubble's lifetime counts from when it spawns.
        StartCoroutine(bubbleDespawn());
    }

    // Update is called once per frame
    void Update()
    {
      if (playerCollider.IsTouching(triggerCollider) && isTriggered == false){
          isTriggered = true;
          bubblePop.Play();
          addOxygen();
      }  
    }

    void addOxygen(){
        oxygen.AddOxygen(5);
        Destroy(gameObject);
    }

    IEnumerator bubbleDespawn(){
        yield return new WaitForSeconds(despawnTime);
        Destroy(gameObject);
    }
}
