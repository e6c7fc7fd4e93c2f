using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    StartGame start;

    /// <summary>
    /// Reset empties the scene, input and loaded scene name, so objects from an earlier test cannot
    /// touch this build; frameCount keeps counting.
    /// </summary>
    StartGame Build(int maxScreens = 3)
    {
        Engine.Reset();
        return start = Game.Build(maxScreens);
    }

    static void Run(string keys, float seconds)
    {
        for (int i = (int)System.MathF.Round(seconds / Time.deltaTime); i > 0; i--)
            Engine.RunFrame(keys);
    }

    [Fact]
    public void OnlyAOrDStartsTheDiveAndOnlyOnce()
    {
        Build();
        Run("w", 0.1f);
        Assert.True(start.seaAmbience.isPlaying && !start.cinderBlock.activeSelf);
        Run("d", 0.02f);
        Run("-", 1);
        Assert.True(!start.seaAmbience.isPlaying && start.waterSplash.isPlaying && start.muffledScreaming.isPlaying);
        Assert.True(start.cinderBlock.activeSelf && !start.creditsButton.activeSelf && !start.bodybagBoatSpriteRenderer.enabled);
        Assert.All(new[] { start.barAnimator, start.titleAnimator, start.scoreBackgroundAnimator }, a => Assert.Equal("Fade", a.trigger));
        Run("a", 1);
        Assert.Equal("4 meters", start.score.scoreText.text);
    }

    [Fact]
    public void BodyFallsAndSteersAfterTheStart()
    {
        var body = Build().movement;
        Run("-", 1);
        // The engine applies gravity every frame, so y staying 0 means the scripts keep the body
        // from falling until the start.
        Assert.Equal(0, body.transform.position.y);
        Run("d", 1);
        Assert.True(body.transform.position.x > 0.5f && body.transform.position.y < -1);
        Assert.True(body.bodybagTilted.enabled && body.bodybagTilted.flipX && !body.bodybagfalling.enabled);
        Run("-", 3);
        Assert.True(body.bodybagfalling.enabled && !body.bodybagTilted.enabled);
        Assert.InRange(body.rb2D.velocity.y, -5, -4.5f);
    }

    [Fact]
    public void OxygenFallsThenRunsOutAndReloadsTheScene()
    {
        var oxygen = Build().oxygen;
        oxygen.oxygenLossRate = 0.1f;
        start.bubbleSpawning.bubbleSpawnrate = 100;
        Run("d", 0.02f);
        Run("-", 1);
        Assert.Equal("90%", oxygen.oxygenText.text);
        Assert.Equal(90, oxygen.oxygenSlider.value);
        // At 9.1 s the warning sound plays but no fade has begun; the fade comes by 10 s and the
        // scene load a second later.
        Run("-", 8.1f);
        Assert.True(oxygen.oxygenRunningLow.isPlaying);
        Assert.Null(oxygen.transitionAnim.trigger);
        Run("-", 0.9f);
        Assert.Equal("Fade", oxygen.transitionAnim.trigger);
        Assert.Null(Engine.loadedScene);
        Run("-", 1);
        Assert.Equal("Game", Engine.loadedScene);
    }

    [Fact]
    public void TouchedBubbleGivesOxygenUpToAHundredElseDespawns()
    {
        var oxygen = Build().oxygen;
        void Drop(float x) => GameObject.Instantiate(start.bubbleSpawning.bubblePrefab, new Vector3(x, 0, 0), Quaternion.identity);
        Run("-", 0.02f);
        oxygen.oxygenLevel = 50;
        Drop(0);
        Drop(3);
        // Each drop is a 1 by 1 box. The one at x 0 overlaps the player's 1 by 2 capsule at the
        // origin, since 0 * 2 < 1 + 1. The one at x 3 gives 6, not below 2, so it stays.
        Run("-", 0.1f);
        Assert.True(GameObject.Find("BUBBLE POP").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("55%", oxygen.oxygenText.text);
        Assert.Equal(1, Game.Count<Bubble>());
        // A refill from 98 must stop at 100, and after 6 more seconds the untouched bubble is past
        // its despawnTime of 6.
        oxygen.oxygenLevel = 98;
        Drop(0);
        Run("-", 6);
        Assert.Equal(100, oxygen.oxygenSlider.value);
        Assert.Equal(0, Game.Count<Bubble>());
    }

    [Fact]
    public void BubblesSpawnAtPointsFollowingThePlayer()
    {
        var body = Build().movement.transform;
        body.position = new Vector3(10, 0, 0);
        Run("-", 2);
        Assert.Equal(0, Game.Count<Bubble>());
        Run("d", 0.02f);
        Run("-", 3);
        Assert.Equal(3, Game.Count<Bubble>());
        Assert.All(start.bubbleSpawning.bubbleSpawnPoints, p => Assert.Equal(body.position.y, p.transform.position.y));
    }

    [Fact]
    public void ChunkTriggersGenerateCyclingChunksOnceThenTheFinal()
    {
        Build(2);
        var chunks = GameObject.Find("Chunk Generation Manager").GetComponent<ChunkGeneratorTwo>();
        Run("d", 0.02f);
        Run("-", 2);
        // Start plus 2 s moves on to the second prefab, placed chunkHeight lower: -5 - 20 = -25.
        Assert.Equal("Chunk B", chunks.currentChunk.name);
        Assert.Equal(-25, chunks.currentChunk.transform.position.y);
        start.movement.transform.position = new Vector3(0, -5, 0);
        Run("-", 0.1f);
        // Putting the player back on the first chunk's trigger must still leave exactly two
        // box-collider objects in the scene.
        Assert.Equal(2, Game.Count<BoxCollider2D>());
        Run("-", 5);
        Assert.Equal("Chunk A", chunks.currentChunk.name);
        Run("-", 4);
        Assert.NotNull(chunks.currentChunk.GetComponent<EndMusic>());
        // The final chunk lands three heights below the first: -5 - 3 * 20 = -65.
        Assert.Equal(-65, chunks.currentChunk.transform.position.y);
    }

    [Fact]
    public void SeaFloorPlaysMusicStopsDeathAndReloadsLater()
    {
        var oxygen = Build(0).oxygen;
        oxygen.oxygenLossRate = 0.1f;
        start.bubbleSpawning.bubbleSpawnrate = 100;
        Run("d", 0.02f);
        Run("-", 6);
        Assert.True(GameObject.Find("Final Chunk").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Fade", GameObject.Find("End Fade").GetComponent<Animator>().trigger);
        // Oxygen reaches 0% here, yet the oxygen path neither fades nor loads; the load a second
        // later follows from reaching the floor.
        Run("-", 9);
        Assert.Equal("0%", oxygen.oxygenText.text);
        Assert.Null(oxygen.transitionAnim.trigger);
        Assert.Null(Engine.loadedScene);
        Run("-", 1);
        Assert.Equal("Game", Engine.loadedScene);
    }

    [Fact]
    public void ScoreCountsMetersAfterTheStart()
    {
        Build();
        Run("-", 1);
        Assert.Null(start.score.scoreText.text);
        Run("d", 0.02f);
        Run("-", 1);
        Assert.Equal("2 meters", start.score.scoreText.text);
    }

    [Fact]
    public void CreditsFadesTheButtonsAnimator()
    {
        var credits = Build().creditsButton.GetComponent<CreditsButton>();
        credits.Credits();
        Assert.Equal("Fade", credits.fadeAnim.trigger);
    }

    [Fact]
    public void ReloadGameOutlivesASceneLoad()
    {
        Build();
        Run("-", 0.02f);
        // One frame lets the scripts start. After it the reload object has been marked kept and
        // survives LoadScene, while the player goes with the rest.
        SceneManager.LoadScene("Game");
        Assert.NotNull(GameObject.Find("Reload Game"));
        Assert.Null(GameObject.Find("Player"));
    }
}
