/*
 * Credits fires the "Fade" trigger on the assigned fade animator.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour
{
    public bool isUp;

    public Animator fadeAnim;

    public void Credits()
    {
        fadeAnim.SetTrigger("Fade");
    }
}
