/*
 * These xUnit tests play the game through Program's Start, Press, Tap and Wait and through
 * Engine.Frame, then check the singletons (WavesManager, SpawnManager, CurrencyManager,
 * SoundManager) and the houses found in the scene. The helpers at the top cover the common steps:
 * Play picks a player count from the menu, and Tap turns a house's world position into a screen
 * touch. Each test begins from Program.Start. The waits follow the phases of a wave: the tornado
 * crossing, the go message, then a five-second repair timer for each player.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays through the scenes that the start builds, pressing, tapping and waiting as a player would.
/// The engine stand-in is static, so these run one at a time in this one class.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The property reads the instance on every access, so it follows whichever scene is current
    /// after a reload.
    /// </summary>
    static WavesManager Waves => WavesManager.instance;

    /// <summary>
    /// Each call queries the scene again, so the result shows the houses as they are at that
    /// moment.
    /// </summary>
    static House[] Houses() => Object.FindObjectsOfType<House>();

    static List<House> Wrecked() => Houses().Where(h => h.destroyed).ToList();

    /// <summary>
    /// Name of the clip last set on the main effects source, or null if none has been set.
    /// </summary>
    static string LastSound => SoundManager.instance.efxSource.clip?.name;

    /// <summary>
    /// Presses the menu button named after the count, so Play(3) presses "Players3".
    /// </summary>
    static void Play(int players)
    {
        Program.Start();
        Program.Press("Players" + players);
    }

    static void Tap(House house, int times = 1)
    {
        // Every tap in the loop goes to this one projected screen point.
        Vector3 point = Camera.main.WorldToScreenPoint(house.transform.position);
        for (int i = 0; i < times; i++)
        {
            Program.Tap(point.x, point.y);
        }
    }

    [Fact]
    public void HowToPlayPanelOpensAndCloses()
    {
        Program.Start();
        // Single also checks that exactly one LevelSelect exists.
        GameObject panel = Object.FindObjectsOfType<LevelSelect>().Single().howToPlayPanel;
        Assert.False(panel.activeSelf);

        Program.Press("HowToPlay");
        Assert.True(panel.activeSelf);

        Program.Press("Close");
        Assert.False(panel.activeSelf);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ChoosingPlayersLoadsTheGameWithThatCount(int players)
    {
        Play(players);

        // Build index 1 is the game scene and 0 is the menu, as the Menu test checks.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(players, PlayerNumber.instance.playerNumber);
        // Each house starts with as many stages as there are players.
        Assert.All(Houses(), h => Assert.Equal(players, h.stages));
    }

    // SpawnTornado reads the counter before it rises: 3 starts the fourth wave, 4 the fifth and 10
    // the eleventh.
    [Theory]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    [InlineData(9, 2)]
    [InlineData(10, 3)]
    public void StartingAWaveSpawnsTornadoesAtDistinctPoints(int counter, int tornadoes)
    {
        Play(2);
        Waves.waveNumber = counter;

        Program.Press("Spawn");
        // The short wait lets the spawned tornadoes exist in the scene before they are counted.
        Program.Wait(0.1f);

        TornadoMovement[] spawned = Object.FindObjectsOfType<TornadoMovement>();
        Assert.Equal(tornadoes, spawned.Length);
        // No two tornadoes may share the same (xAxis, yAxis) pair.
        Assert.Equal(tornadoes, spawned.Select(t => (t.xAxis, t.yAxis)).Distinct().Count());
        Assert.False(SpawnManager.instance.spawnButton.interactable);
        // The label shows the raised counter, so a counter of 9 gives "Start Wave: 10".
        Assert.Equal("Start Wave: " + (counter + 1), Waves.waveText.text);
        Assert.Equal("tornado", SoundManager.instance.secondaryEfxSource.clip.name);
    }

    [Fact]
    public void ATornadoWrecksTheHousesOnItsPathAndGoesAtTheBorder()
    {
        Play(2);
        Program.Press("Spawn");
        TornadoMovement tornado = Object.FindObjectsOfType<TornadoMovement>().Single();
        Vector3 start = tornado.transform.position;

        Program.Wait(1);
        Vector3 now = tornado.transform.position;
        // One second moves the tornado by its axis times its speed, compared to two decimals. With
        // xAxis 1 and speed 2, x grows by 2.
        Assert.Equal(start.x + tornado.xAxis * tornado.movementSpeed, now.x, 2);
        Assert.Equal(start.y + tornado.yAxis * tornado.movementSpeed, now.y, 2);

        // The test keeps the reference after the tornado is gone so it can still read its axes and
        // start point.
        Program.Wait(3);
        Assert.Empty(Object.FindObjectsOfType<TornadoMovement>());
        foreach (House house in Houses())
        {
            Vector3 at = house.transform.position;
            // A tornado moving along x sweeps the row with the same y, and one moving along y
            // sweeps the column with the same x. Exact float equality depends on houses sharing
            // coordinates with the spawn point.
            bool onPath = tornado.xAxis != 0 ? at.y == start.y : at.x == start.x;
            Assert.Equal(onPath, house.destroyed);
            // Wrecked houses drop to 0 stages, and the others keep the 2 given by Play(2).
            Assert.Equal(onPath ? 0 : 2, house.stages);
            Assert.Equal(onPath ? "wrecked" : "intact", house.rend.sprite.name);
        }
        Assert.Equal("crash", LastSound);
    }

    [Fact]
    public void ATurnMarksTheWreckedHousesCountsDownAndEnds()
    {
        Play(2);
        Program.Press("Spawn");
        // Four seconds cover the crossing. Afterwards the go message is up and only wrecked houses
        // show a blue arrow.
        Program.Wait(4);
        Assert.True(Waves.goMessage.activeSelf);
        foreach (House house in Houses())
        {
            Assert.Equal(house.destroyed, house.arrow.activeSelf);
            if (house.destroyed)
            {
                Assert.Equal(Color.blue, house.arrow.GetComponent<SpriteRenderer>().color);
            }
        }

        // One more second hides the go message and starts the five-second timer.
        Program.Wait(1);
        Assert.False(Waves.goMessage.activeSelf);
        Timer timer = Waves.GetComponent<Timer>();
        Assert.Equal("00:05", timer.timerText.text);
        House wrecked = Wrecked()[0];
        Tap(wrecked);
        // repairTaps counts down from storedTapValue. With a stored value of 2, one tap leaves 1.
        Assert.Equal(1, wrecked.repairTaps);

        Program.Wait(5);
        Assert.Equal("00:00", timer.timerText.text);
        // Once the timer reads zero, the tap no longer counts and the count is back at
        // storedTapValue.
        Tap(wrecked);
        Assert.Equal(wrecked.storedTapValue, wrecked.repairTaps);
        Assert.True(Waves.givePhoneMessage.activeSelf);
        Assert.True(Waves.continueButton.activeSelf);
    }

    [Fact]
    public void TappingMovesAWreckedHouseOneStageATurn()
    {
        Play(2);
        Program.Press("Spawn");
        Program.Wait(5);
        House wrecked = Wrecked()[0];
        House intact = Houses().First(h => !h.destroyed);

        Tap(wrecked, wrecked.storedTapValue - 1);
        // Taps that stop short of finishing a stage play "water" and leave the stage unchanged.
        Assert.Equal("water", LastSound);
        Assert.Equal(0, wrecked.stages);

        // The first of these taps finishes the stage. The rest are ignored because a house rises
        // only one stage per turn.
        Tap(wrecked, 3);
        Assert.Equal(1, wrecked.stages);
        Assert.True(wrecked.repairedThisTurn);
        Assert.Equal(0, wrecked.repairTaps);

        // Tapping an intact house changes neither its stages nor its count.
        Tap(intact);
        Assert.Equal(2, intact.stages);
        Assert.Equal(intact.storedTapValue, intact.repairTaps);
    }

    // Untouched wrecked houses cost $10 a stage for each player; the one house that players one and
    // two each took a stage further costs two stages less.
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void ContinueButtonsHandTheTurnToEachPlayerInTurn(int players)
    {
        Play(players);
        Program.Press("Spawn");
        Program.Wait(5);
        List<House> wrecked = Wrecked();
        Tap(wrecked[0], 2);
        Program.Wait(5);

        // Button index is next - 2, so player 2 uses continueButton and player 4 uses
        // continue4Button.
        GameObject[] continues = { Waves.continueButton, Waves.continue3Button, Waves.continue4Button };
        for (int next = 2; next <= players; next++)
        {
            Assert.True(continues[next - 2].activeSelf);
            Program.Press("Continue" + next);
            Assert.Equal("" + next, Waves.playerText.text);
            Program.Wait(1);
            if (next == 2)
            {
                Tap(wrecked[0], 2);
                Assert.Equal("sweep", LastSound);
            }
            Program.Wait(5);
        }

        Assert.All(continues, c => Assert.False(c.activeSelf));
        Assert.True(SpawnManager.instance.spawnButton.interactable);
        // With 3 players and 4 wrecked houses this gives 100 - 10 * (12 - 2) = 0, and since the
        // money is <= 0 the game-over panel shows.
        float money = 100 - 10 * (players * wrecked.Count - 2);
        Assert.Equal(money, CurrencyManager.instance.money);
        Assert.Equal(money <= 0, CurrencyManager.instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void TheLastTurnSettlesTheWave()
    {
        Play(2);
        Program.Press("Spawn");
        Program.Wait(5);
        List<House> wrecked = Wrecked();
        // Player one takes two wrecked houses up one stage each. Player two then completes only
        // wrecked[0].
        Tap(wrecked[0], 2);
        Tap(wrecked[1], 2);
        Program.Wait(5);
        Program.Press("Continue2");
        Program.Wait(1);
        Tap(wrecked[0], 2);
        Assert.Equal("hammer", LastSound);

        Program.Wait(5);
        // Only wrecked[0] got back to full stages, so the score is 1.
        Assert.Equal(1, Waves.endScore);
        // wrecked[1], one stage short, costs 10, and each untouched house costs 20. With 3 wrecked
        // houses that is 100 - 10 - 20 = 70.
        Assert.Equal(100 - 10 - 20 * (wrecked.Count - 2), CurrencyManager.instance.money);
        Assert.Equal("$" + CurrencyManager.instance.money, CurrencyManager.instance.moneyText.text);
        Assert.All(Houses(), h =>
        {
            Assert.False(h.destroyed);
            // Settling restores every house, whether or not it was repaired.
            Assert.Equal(2, h.stages);
            Assert.Equal("intact", h.rend.sprite.name);
            Assert.Equal(Color.white, h.rend.color);
            Assert.False(h.arrow.activeSelf);
        });
        Assert.True(SpawnManager.instance.spawnButton.interactable);
    }

    [Theory]
    [InlineData(15, 3)]
    [InlineData(30, 3)]
    [InlineData(14, 2)]
    public void HousesNeedOneMoreTapFromTheSixteenthAndThirtyFirstWave(int counter, int taps)
    {
        Play(2);
        Waves.waveNumber = counter;

        Program.Press("Spawn");
        // 10.1 seconds cover the crossing, the go message and both players' timers. Counters 15
        // and 30 start waves 16 and 31, which need 3 taps, while 14 still needs 2.
        Program.Wait(10.1f);

        Assert.All(Houses(), h => Assert.Equal(taps, h.repairTaps));
    }

    [Fact]
    public void MoneyRunningOutEndsTheGameUntilRetryOrMenu()
    {
        Play(2);
        CurrencyManager.instance.money = 0;
        // The check runs on a later frame, so the short wait lets the panel appear. A timeScale of
        // 0 pauses the game.
        Program.Wait(0.1f);
        Assert.True(CurrencyManager.instance.gameOverPanel.activeSelf);
        Assert.Equal("Houses Repaired: 0", Object.FindObjectsOfType<GameOver>().Single().repairText.text);
        Assert.Equal(0, Time.timeScale);

        Program.Press("Retry");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, CurrencyManager.instance.money);
        Assert.False(CurrencyManager.instance.gameOverPanel.activeSelf);

        // A negative balance ends the game as well.
        CurrencyManager.instance.money = -10;
        Program.Wait(0.1f);
        Program.Press("Menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Returning to the menu must leave exactly one PlayerNumber, not one per load.
        Assert.Single(Object.FindObjectsOfType<PlayerNumber>());
    }

    [Fact]
    public void CloudsScrollRightAndWrap()
    {
        Play(2);
        Transform clouds = Object.FindObjectsOfType<ScrollingClouds>().Single().transform;
        float x = clouds.position.x;
        int wraps = 0;
        // Over 704 frames, a frame with no wrap moves the clouds by 2 * Engine.Step. A drop in x
        // counts as a wrap, and there are 1 or 2 wraps depending on where the clouds start.
        for (int frame = 0; frame < 11 * 64; frame++)
        {
            Engine.Frame();
            if (clouds.position.x < x)
            {
                wraps++;
            }
            else
            {
                Assert.Equal(x + 2 * Engine.Step, clouds.position.x, 2);
            }
            x = clouds.position.x;
            Assert.InRange(x, 0, 21.13f);
        }
        Assert.InRange(wraps, 1, 2);
    }
}
