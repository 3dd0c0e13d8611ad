using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the menu (build index 0) and the game (1), setting the scripts' fields as the scenes'
/// inspectors would, in place of Unity's scene files.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The keys are build indices: the tests expect index 1 once a player count is chosen and index
    /// 0 after Menu.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders[0] = Menu;
        SceneManager.builders[1] = Game;
    }

    static void Menu()
    {
        LevelSelect levelSelect = new GameObject("LevelSelect").AddComponent<LevelSelect>();
        // Panel leaves the instructions hidden until HowToPlay is pressed.
        levelSelect.howToPlayPanel = Panel("Instructions", "Tornadoes wreck houses each wave. Pass the phone: in your turn, tap each house "
            + "with an arrow until it moves one stage (water, sweep, hammer). After the last turn, every house fully repaired "
            + "scores, and every other costs $10 a missing stage. The game ends when the money runs out.");
        // Parented under the panel, so Close shows and hides with it.
        AddButton("Close", levelSelect.CloseHowToPlay, levelSelect.howToPlayPanel);
        AddButton("HowToPlay", levelSelect.OpenHowToPlay);
        // Tests press these by name, as "Players" plus the count, so the names must keep that
        // form.
        AddButton("Players2", levelSelect.Player2);
        AddButton("Players3", levelSelect.Player3);
        AddButton("Players4", levelSelect.Player4);
        new GameObject("PlayerNumber").AddComponent<PlayerNumber>();
    }

    static void Game()
    {
        // The MainCamera tag lets Camera.main find this camera, which the tests use to turn a
        // house position into a tap point.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographicSize = 8;
        new GameObject("Clouds").AddComponent<ScrollingClouds>().scrollSpeed = 2;

        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        // The tests read efxSource for the last house or crash sound and secondaryEfxSource for
        // the tornado sound.
        sound.efxSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.secondaryEfxSource = sound.gameObject.AddComponent<AudioSource>();

        GameObject manager = new GameObject("WavesManager");
        WavesManager waves = manager.AddComponent<WavesManager>();
        PlayerController player = manager.AddComponent<PlayerController>();
        player.water = new AudioClip("water");
        player.sweep = new AudioClip("sweep");
        player.hammer = new AudioClip("hammer");
        waves.waveText = Label("Wave", "");
        waves.playerText = Label("Player", "");
        // Timer must sit on the same object as WavesManager, because the tests reach it through
        // the WavesManager's GetComponent.
        manager.AddComponent<Timer>().timerText = Label("Timer", "");
        waves.goMessage = Panel("Go", "Go! Tap the houses with arrows");
        waves.givePhoneMessage = Panel("GivePhone", "Time is up: give the phone to the next player");
        GameObject Continue(int next)
        {
            // Each call captures its own next, so Continue3 hands the turn to player 3, not the
            // last value passed. The name must be "Continue" plus that number.
            GameObject button = AddButton("Continue" + next, () => waves.NextPlayerStart(next)).gameObject;
            button.SetActive(false);
            return button;
        }
        waves.continueButton = Continue(2);
        waves.continue3Button = Continue(3);
        waves.continue4Button = Continue(4);

        SpawnManager spawner = new GameObject("SpawnManager").AddComponent<SpawnManager>();
        spawner.tornado = new GameObject("Tornado", true);
        TornadoMovement tornado = spawner.tornado.AddComponent<TornadoMovement>();
        // At 6.4 units a second, the longest path, from y = 10 to the border face at y = -10.75,
        // takes about 3.2 s. The tests wait 4 s for every tornado to be gone.
        tornado.movementSpeed = 6.4f;
        tornado.houseCrash = new AudioClip("crash");
        spawner.tornado.AddComponent<BoxCollider2D>();
        // The last two arguments are the direction per axis. (-7, 4, 1, 0) runs right along the
        // row at y = 4, and (-3, 10, 0, -1) runs down the column at x = -3. No two points share a
        // direction.
        spawner.spawnPoints = new[] { SpawnPoint(-7, 4, 1, 0), SpawnPoint(7, -4, -1, 0), SpawnPoint(-3, 10, 0, -1), SpawnPoint(3, -10, 0, 1) };
        spawner.spawnButton = AddButton("Spawn", waves.StartWave);
        spawner.tornadoSound = new AudioClip("tornado");

        CurrencyManager currency = new GameObject("CurrencyManager").AddComponent<CurrencyManager>();
        // Each missing stage costs $10 at settlement, so this start survives ten missing stages.
        currency.money = 100;
        currency.moneyText = Label("Money", "");
        currency.gameOverPanel = Panel("GameOver", "Game over: the money has run out");
        GameOver gameOver = currency.gameOverPanel.AddComponent<GameOver>();
        gameOver.repairText = Label("Repaired", "", currency.gameOverPanel);
        AddButton("Retry", gameOver.Retry, currency.gameOverPanel);
        AddButton("Menu", gameOver.ReturnToMenu, currency.gameOverPanel);

        // Each spawn point's path crosses one row or one outer column; the two middle houses lie
        // off every path.
        Sprite[] sprites = { new Sprite("intact"), new Sprite("repair 1"), new Sprite("repair 2"), new Sprite("repair 3"), new Sprite("wrecked") };
        // The loops build three rows (y = 4, 0, -4) of four houses (x = -3, -1, 1, 3), 12 in all.
        // A row path wrecks four houses and a column path three.
        for (int y = 4; y >= -4; y -= 4)
        {
            for (int x = -3; x <= 3; x += 2)
            {
                GameObject houseObject = Box("House", x, y, 1.5f, 1.5f);
                House house = houseObject.AddComponent<House>();
                house.rend = houseObject.AddComponent<SpriteRenderer>();
                house.rend.sprite = sprites[0];
                // All houses share one sprite array: index 0 is the intact look and the last is
                // the wrecked look.
                house.sprites = sprites;
                // Taps needed per stage. The tests expect this to rise to 3 from the sixteenth
                // wave.
                house.storedTapValue = 2;
                house.arrow = Child("Arrow", houseObject);
                house.arrow.AddComponent<SpriteRenderer>();
                house.arrow.SetActive(false);
            }
        }

        // The borders enclose the town and the spawn points, so each tornado goes once it has
        // crossed.
        Box("Border", -8, 0, 0.5f, 23);
        // The borders are 23 tall and 17 wide, so each spans 0.5 past its neighbours' centres and
        // closes the corners.
        Box("Border", 8, 0, 0.5f, 23);
        Box("Border", 0, 11, 17, 0.5f);
        Box("Border", 0, -11, 17, 0.5f);
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // A null parent leaves the object at the root.
        child.transform.parent = parent?.transform;
        return child;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Panel(string name, string text)
    {
        GameObject panel = Label(name, text).gameObject;
        panel.SetActive(false);
        return panel;
    }

    static Button AddButton(string name, System.Action onClick, GameObject parent = null)
    {
        Button button = Child(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A tagged object with a box collider, named after its tag.
    /// </summary>
    static GameObject Box(string tag, float x, float y, float width, float height)
    {
        // The name doubles as the tag, so every house is tagged "House" and every border "Border".
        var box = new GameObject(tag) { tag = tag };
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static GameObject SpawnPoint(float x, float y, int xPos, int yPos)
    {
        var point = new GameObject("SpawnPoint");
        point.transform.position = new Vector3(x, y, 0);
        SpawnPointValues values = point.AddComponent<SpawnPointValues>();
        values.xPos = xPos;
        values.yPos = yPos;
        return point;
    }
}
