/*
 * Runs the game from the console. It builds the scene, then reads lines of the form "keys seconds"
 * until input ends. For each line it holds those keys for that many 0.02 s frames and prints a
 * status line every 50 frames. Game.Build plays the editor's part, creating each object and wiring
 * script fields by hand. Whenever a script loads a scene, the loop prints the name and builds
 * again, so start refers to the newest build.
 */
using System;
using System.Linq;
using UnityEngine;

// Handed to each Build as the chunk generator's maxScreens; it is 3 when no argument is given.
int maxScreens = args.Length > 0 ? int.Parse(args[0]) : 3;
var start = Game.Build(maxScreens);
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ');
    if (words[0] == "credits" && start.creditsButton.activeSelf)
        start.creditsButton.GetComponent<CreditsButton>().Credits();
    // Frames are seconds / 0.02 rounded, so "d 0.5" holds d for 25 frames. With no second word no
    // frame runs, and the line only does the credits check above.
    for (int i = words.Length > 1 ? (int)MathF.Round(float.Parse(words[1]) / Time.deltaTime) : 0; i > 0; i--)
    {
        Engine.RunFrame(words[0]);
        // LoadScene has already dropped each object not marked kept. Clearing the name handles the
        // load once, and Build then adds a fresh set beside the kept objects.
        if (Engine.loadedScene != null)
        {
            Console.WriteLine("Scene loaded: " + Engine.loadedScene);
            Engine.loadedScene = null;
            start = Game.Build(maxScreens);
        }
        // frameCount rises after each frame and is never reset, so this prints once per simulated
        // second, also across rebuilds.
        if (Time.frameCount % 50 == 0)
            Console.WriteLine(Status());
    }
}

string Status()
{
    var p = start.movement.transform.position;
    // An object without the component gives null, which the == true test leaves out of the list.
    string Names(Func<GameObject, bool> shown) => string.Join(", ", Engine.scene.Where(shown)
        .Select(g => g.name + (g.GetComponent<SpriteRenderer>()?.flipX == true ? " (flipped)" : "")));
    return $"{Time.frameCount / 50}s at ({p.x:0.0}, {p.y:0.0}) | {start.score.scoreText.text} | oxygen {start.oxygen.oxygenText.text} slider {start.oxygen.oxygenSlider.value}"
        + $" | bubbles {Game.Count<Bubble>()} chunks {Game.Count<BoxCollider2D>()} | shown: "
        + Names(g => g.activeSelf && g.GetComponent<SpriteRenderer>()?.enabled == true)
        + " | playing: " + Names(g => g.GetComponent<AudioSource>()?.isPlaying == true)
        + " | triggered: " + Names(g => g.GetComponent<Animator>()?.trigger != null);
}

// The editor's part: the one scene, its prefabs kept out of it, the public fields wired as the inspector would.
public static class Game
{
    public static int Count<T>() => Engine.scene.Count(g => g.GetComponent<T>() != null);

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Makes a 20 by 1 trigger and takes it out of the scene, so it exists only as a prefab that
    /// Instantiate copies back in.
    /// </summary>
    static GameObject Chunk(string name)
    {
        var trigger = Add<BoxCollider2D>(name);
        trigger.size = new Vector2(20, 1);
        Engine.scene.Remove(trigger.gameObject);
        return trigger.gameObject;
    }

    public static StartGame Build(int maxScreens)
    {
        var start = Add<StartGame>("Start Game");
        var movement = start.movement = Add<Movement>("Player");
        var player = movement.gameObject;
        player.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        movement.rb2D = player.AddComponent<Rigidbody2D>();
        movement.maxSpeed = 5;
        movement.bodybagTilted = Add<SpriteRenderer>("Bodybag Tilted");
        start.bodybagFalling = movement.bodybagfalling = Add<SpriteRenderer>("Bodybag Falling");
        start.bodybagBoatSpriteRenderer = Add<SpriteRenderer>("Bodybag Boat");
        start.cinderBlock = Add<SpriteRenderer>("Cinder Block").gameObject;
        start.cinderBlock.SetActive(false);
        start.creditsButton = Add<CreditsButton>("Credits Button").gameObject;
        start.creditsButton.GetComponent<CreditsButton>().fadeAnim = start.creditsButton.AddComponent<Animator>();

        var oxygen = start.oxygen = Add<Oxygen>("Oxygen Manager");
        oxygen.oxygenLossRate = 0.5f;
        oxygen.oxygenText = new TMPro.TextMeshProUGUI();
        oxygen.oxygenSlider = new UnityEngine.UI.Slider();
        oxygen.transitionAnim = Add<Animator>("Transition");
        oxygen.oxygenRunningLow = Add<AudioSource>("Oxygen Running Low");
        oxygen.S = "Game";

        Add<AudioSource>("BUBBLE POP");
        var bubble = Add<CircleCollider2D>("Bubble");
        Engine.scene.Remove(bubble.gameObject);
        bubble.radius = 0.5f;
        bubble.gameObject.AddComponent<Bubble>().despawnTime = 6;
        var spawning = start.bubbleSpawning = Add<BubbleSpawning>("Bubble Spawning");
        spawning.bubblePrefab = bubble.gameObject;
        spawning.bubbleSpawnrate = 1;
        spawning.bubbleSpawnPoints = new[] { -3f, 0f, 3f }.Select(x =>
        {
            var point = Add<SpawnFollow>("Bubble Spawn Point");
            point.playerTrans = player.transform;
            point.transform.position = new Vector3(x, 0, 0);
            return point.gameObject;
        }).ToArray();

        var chunks = Add<ChunkGeneratorTwo>("Chunk Generation Manager");
        chunks.chunkPrefabs = new[] { Chunk("Chunk A"), Chunk("Chunk B") };
        // Added before the first Instantiate below, so the starting chunk copy carries it too.
        foreach (var chunk in chunks.chunkPrefabs)
            chunk.AddComponent<CollisionDetection>();
        chunks.finalChunk = Chunk("Final Chunk");
        var floor = chunks.finalChunk.AddComponent<EndMusic>();
        // Instantiate re-points fields that refer to the original's components at the copy's, so a
        // placed final chunk checks its own collider.
        floor.triggerCollider = floor.GetComponent<BoxCollider2D>();
        floor.music = chunks.finalChunk.AddComponent<AudioSource>();
        floor.S = "Game";
        chunks.maxScreens = maxScreens;
        chunks.chunkHeight = 20;
        // The first chunk sits at y -5; with chunkHeight 20 the next one goes to -25, as the tests
        // expect.
        chunks.currentChunk = GameObject.Instantiate(chunks.chunkPrefabs[0], new Vector3(0, -5, 0), Quaternion.identity);
        Add<Animator>("End Fade");
        Add<ReloadGame>("Reload Game");

        start.score = Add<Score>("Score");
        start.score.scoreText = new TMPro.TextMeshProUGUI();
        start.score.timeBetweenScoring = 0.5f;
        start.barAnimator = Add<Animator>("Bar");
        start.titleAnimator = Add<Animator>("Title");
        start.scoreBackgroundAnimator = Add<Animator>("Score Background");
        start.waterSplash = Add<AudioSource>("Water Splash");
        start.muffledScreaming = Add<AudioSource>("Muffled Screaming");
        start.seaAmbience = Add<AudioSource>("Sea Ambience");
        // Ambience plays from the build on; the tests expect the dive start to stop it.
        start.seaAmbience.Play();
        return start;
    }
}
