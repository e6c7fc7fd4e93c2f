using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Tracks oxygen from 0 to 100, shown on a slider and as percent text. After StartGame it drops one
/// point every oxygenLossRate seconds, and bubbles add points up to the cap. Reaching zero fades
/// out and loads scene S unless DontDie has been called.
/// </summary>
public class Oxygen : MonoBehaviour
{

    public bool canDie = true;
    
    public float oxygenLevel;

    public float oxygenLossRate;

    public TextMeshProUGUI oxygenText;

    public Slider oxygenSlider;

    public Animator transitionAnim;

    public AudioSource oxygenRunningLow;

    public string S;
    // Start is called before the first frame update
    void Start()
    {
        canDie = true;
        oxygenLevel = 100;
        oxygenSlider.value = oxygenLevel;
    }
    public void DontDie(){
        canDie = false;
    }
    public void StartGame(){
        StartCoroutine(LowerOxygen());
        oxygenLevel = 100;
        oxygenText.text = oxygenLevel + "%";
        oxygenSlider.value = oxygenLevel;
    }

    IEnumerator LowerOxygen(){
        Debug.Log("Tirgger");
        yield return new WaitForSeconds(oxygenLossRate);
        oxygenLevel -= 1;

        if (oxygenLevel <= 0 && canDie == true){
            oxygenLevel = 0;
            StartCoroutine(Fade());
        }
        oxygenText.text = oxygenLevel + "%";
        oxygenSlider.value = oxygenLevel;

        // Plays the warning on each tick below 10, so at 9 down to 0.
        if (oxygenLevel <10){
            oxygenRunningLow.Play();
        }
        // The loop ends at zero, and AddOxygen does not restart it.
        if (oxygenLevel >0){
            StartCoroutine(LowerOxygen());
        }

        
        
    }

    public void AddOxygen(int t_oxygen){
        oxygenLevel = oxygenLevel + t_oxygen;
        // Clamps at the cap: at 98, a bubble's 5 gives 103, stored as 100.
        if (oxygenLevel > 100){
            oxygenLevel = 100;
        }
        oxygenSlider.value = oxygenLevel;
        oxygenText.text = oxygenLevel + "%";
    }

    IEnumerator Fade(){
        transitionAnim.SetTrigger("Fade");
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(S);
    }
}
