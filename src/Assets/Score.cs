/*
 * After StartGame, adds one to the score every timeBetweenScoring seconds and shows it as "N
 * meters"; the count only ever goes up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{

    public TextMeshProUGUI scoreText;

    public float timeBetweenScoring;

    float score;
    public void StartGame()
    {
        StartCoroutine(scorePlus());
    }

    IEnumerator scorePlus(){
        yield return new WaitForSeconds(timeBetweenScoring);
        score = score + 1;
        scoreText.text = score + " meters";
        StartCoroutine(scorePlus());
    }
}
