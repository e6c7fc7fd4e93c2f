/*
 * Waits on the title screen for the first A or D press, then starts the run once. It switches the
 * audio, shows the cinder block and hides the credits button. It starts score, movement, oxygen
 * and bubble spawning, fades out the title UI and swaps the boat sprite for the falling one.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    public Movement movement;
    public SpriteRenderer bodybagBoatSpriteRenderer;
    public SpriteRenderer bodybagFalling;

    public GameObject creditsButton;

    public GameObject cinderBlock;

    public Oxygen oxygen;

    public BubbleSpawning bubbleSpawning;

    public Score score;

    public Animator barAnimator;

    public Animator titleAnimator;

    public Animator scoreBackgroundAnimator;

    public AudioSource waterSplash;

    public AudioSource muffledScreaming;

    public AudioSource seaAmbience;

    bool isStarted;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("a") || Input.GetKeyDown("d")){
            // The flag stops later key presses from calling the StartGame methods again; in Score,
            // Oxygen and BubbleSpawning each such call would start a second parallel loop.
            if (isStarted == false){
                seaAmbience.Pause();
                waterSplash.Play();
                muffledScreaming.Play();
                cinderBlock.SetActive(true);
                creditsButton.SetActive(false);
                isStarted = true;
                score.StartGame();
                movement.StartGame();
                oxygen.StartGame();
                bubbleSpawning.StartGame();
                barAnimator.SetTrigger("Fade");
                titleAnimator.SetTrigger("Fade");
                scoreBackgroundAnimator.SetTrigger("Fade");
                bodybagFalling.enabled = true;
                bodybagBoatSpriteRenderer.enabled = false;
            }
        }
    }
}
