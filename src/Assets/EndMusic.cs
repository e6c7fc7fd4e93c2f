/*
 * When the player enters this trigger, plays the end music, stops the oxygen manager from ending
 * the run, fades to grey and loads scene S ten seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndMusic : MonoBehaviour
{
    public AudioSource music;

    public Animator fadeToGrey;

    public Oxygen oxygenManager;

    public BoxCollider2D triggerCollider;

    public string S;

    CapsuleCollider2D playerCollider;

    bool isTriggered;
    // Start is called before the first frame update
    void Start()
    {
        oxygenManager = GameObject.Find("Oxygen Manager").GetComponent<Oxygen>();
        fadeToGrey = GameObject.Find("End Fade").GetComponent<Animator>();
        playerCollider = GameObject.Find("Player").GetComponent<CapsuleCollider2D>();

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // OnTriggerEnter2D fires for any collider entering, so checking the player's capsule and
        // the flag limits this to the player's first entry.
        if (playerCollider.IsTouching(triggerCollider) && isTriggered == false)
        {
            isTriggered = true;
            music.Play();
            StartCoroutine(EndGame());
            // DontDie stops oxygen reaching zero during the ten-second wait from starting Oxygen's
            // own fade and scene load.
            oxygenManager.DontDie();
            fadeToGrey.SetTrigger("Fade");
        }   
    }

    IEnumerator EndGame(){
        yield return new WaitForSeconds(10);
        SceneManager.LoadScene(S);
    }
}
