/*
 * Plays the game end to end through text commands, each test starting from GameTest's fresh engine
 * and its own save file, then checking objects found by name, UI texts, saved ints and the sound
 * lines written to the log. The waits set how much game time has passed before each assert.
 * Progress a test needs, such as a recruited unit or cleared level, is saved before the menu
 * starts rather than played for.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing a player does or sees, played through the example's commands.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void MenuOpensWithMusicAndKeepsOneAudioManager()
    {
        Start();
        Assert.Contains("sound: MenuMusic", Log);
        Run("click ButtonPlay", "wait 1.5", "click ButtonBackToMainMenu", "wait 0.1");
        Assert.NotNull(Find("ButtonPlay"));
        // After the menu is loaded twice, exactly one object may hold an AudioManager, and
        // MenuMusic is logged once for each load.
        Assert.Single(Engine.Objects, live => live.GetComponent<AudioManager>() != null);
        Assert.Equal(2, Regex.Matches(Log, "MenuMusic").Count);
    }

    [Fact]
    public void PlayFadesToBlackThenLoadsGamePlay()
    {
        Start();
        Run("click ButtonPlay", "wait 0.7");
        // At 0.7 seconds the fade panel is fully opaque but the map is not shown yet; by 1.2
        // seconds it is, which is why PlayLevel waits 1.5.
        Assert.Equal(1f, Find("PanelEffectFadeInFadeOut").GetComponent<Image>().color.a);
        Assert.Null(Find("PanelSelectLevel"));
        Run("wait 0.5");
        Assert.NotNull(Find("PanelSelectLevel"));
        Assert.Null(Find("ButtonPlay"));
    }

    [Fact]
    public void SoundSettingReadsTheSameWayInTheMenuAndInALevel()
    {
        Start();
        AudioSource source = AudioManager.Instance.AudioSource;
        // With no "Sound" saved the source starts muted; one click saves 1, unmutes and sets both
        // the menu and gameplay buttons to full alpha, and a second click mutes and dims both to
        // 0.3.
        Assert.True(source.mute);
        Run("click ButtonSettingAudio", "click ButtonPlay", "wait 1.5");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Image[] buttons = { UIManager.Instance.ButtonSettingAudio.GetComponent<Image>(), UIManager.Instance.ButtonSettingAudioGameplay.GetComponent<Image>() };
        Assert.False(source.mute);
        Assert.All(buttons, button => Assert.Equal(1f, button.color.a));
        Run("click ButtonSettingAudio", "wait 0.1");
        Assert.True(source.mute);
        Assert.All(buttons, button => Assert.Equal(0.3f, button.color.a));
    }

    [Fact]
    public void FirstPlayTutorialHoldsEnemiesBackUntilTheFirstUnitIsPlaced()
    {
        Start();
        Run("click ButtonPlay", "wait 1.5");
        Assert.NotNull(Find("PanelTutorialUnlockCharacter"));
        Assert.Equal("2", TextOf("TextCoinUnlockPirates"));
        Run("click ButtonUnlockCharacter");
        Assert.NotNull(Find("Knife3"));
        Run("click MeleePirate");
        Assert.NotNull(Find("PanelTutorialClickMap"));
        Run("click ButtonMap");
        Assert.NotNull(Find("Knife2"));
        // Even after 2 seconds no enemy appears while the tutorial panel shows; ButtonNextTutorial
        // releases exactly one, at x 10.
        Run("click ButtonLevel1", "wait 2");
        Assert.NotNull(Find("PanelTutorial"));
        Assert.Empty(Enemies);
        Run("click ButtonNextTutorial");
        Assert.Equal(10f, Assert.Single(Enemies).transform.position.x);
        Assert.NotNull(Find("PanelTutorial2"));
        // Dropping the first unit on the lane at y 0.9 closes the panel and saves FirtsPlay as 1,
        // and 1.1 seconds later a second enemy is out.
        Run("drag IconMeleePirate 0 0.9", "drop", "wait 1.1");
        Assert.Null(Find("PanelTutorial2"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirtsPlay"));
        Assert.Equal(2, Enemies.Length);
    }

    [Fact]
    public void RecruitingSpendsStarsOnceAndShowsTheUnitInALevel()
    {
        Start(("FirtsPlay", 1), ("CoinUnlockPirates", 6));
        Run("click ButtonPlay", "wait 1.5", "click ButtonUnlockCharacter");
        // From 6 saved, the first LongPirate click leaves 3, the second charges nothing, and the 3
        // left are not enough for BombPirate, which stays 0.
        Run("click LongPirate", "click LongPirate", "click BombPirate", "wait 0.1");
        Assert.Equal(3, PlayerPrefs.GetInt("CoinUnlockPirates"));
        Assert.Equal(1, PlayerPrefs.GetInt("LongPirate"));
        Assert.Equal(0, PlayerPrefs.GetInt("BombPirate"));
        Assert.NotNull(Find("TextRecruitedLongPirate"));
        Assert.NotNull(Find("IconLongPirate"));
    }

    [Fact]
    public void LevelButtonIsEnabledOnceTheLevelBeforeHasStars()
    {
        Start(("FirtsPlay", 1));
        Run("click ButtonPlay", "wait 1.5", "click ButtonLevel2");
        Assert.Contains("ButtonLevel2 can't be clicked", Log);
        // Level 1's stars are saved under key "0"; once they are set, a frame later level 2's
        // button is enabled and level 1 shows 3 and Cleared1.
        PlayerPrefs.SetInt("0", 3);
        Run("wait 0.1");
        Assert.True(Find("ButtonLevel2").GetComponent<Button>().enabled);
        Assert.Equal("3", TextOf("TextCoinVictory1"));
        Assert.NotNull(Find("Cleared1"));
    }

    [Fact]
    public void LevelSpawnsItsEnemiesOnTime()
    {
        PlayLevel(1);
        // Level 1 opens with 4 enemies to come, 20 coins and 100 health; the first enemy, a
        // Vampire, appears between 0.9 and 1.1 seconds in one of the three lanes.
        Assert.Equal("4", TextOf("TextCurrentEnemy"));
        Assert.Equal("20", TextOf("TextCoinsBuyPirates"));
        Assert.Equal("100", TextOf("TextMyHealth"));
        Run("wait 0.9");
        Assert.Empty(Enemies);
        Run("wait 0.2");
        GameObject first = Assert.Single(Enemies);
        Assert.StartsWith("Vampire", first.name);
        Assert.Contains(first.transform.position.y, new[] { 0.9f, -0.6f, -2.1f });
        Run("wait 2");
        Assert.Contains(Enemies, enemy => enemy.name.StartsWith("Crab"));
        Run("wait 1");
        // InRange with 0 as the low bound and GamePlayMusic's index as the high bound passes only
        // if both sounds were logged and MidNightAudio came first.
        Assert.InRange(Log.IndexOf("MidNightAudio"), 0, Log.IndexOf("GamePlayMusic"));
    }

    [Fact]
    public void DraggingOntoALaneLightsItAndPlacesTheUnitThere()
    {
        PlayLevel(1, ("MeleePirate", 1));
        Vector3 start = Find("IconMeleePirate").transform.position;
        // Dragging to (-2, 1.2) lights Way1; the drop keeps x at -2, to two decimals, snaps y to
        // that lane's 0.9, spends 10 of the 20 coins and returns the icon to its start.
        Run("drag IconMeleePirate -2 1.2");
        Assert.Equal(1f, Find("Way1").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0f, Find("Way2").GetComponent<SpriteRenderer>().color.a);
        Run("drop");
        Vector3 placed = Assert.Single(Pirates).transform.position;
        Assert.Equal(-2, placed.x, 2);
        Assert.Equal(0.9f, placed.y);
        Assert.Equal(10, GameManager.Instance.CoinBuyPirates);
        Assert.Equal(start, Find("IconMeleePirate").transform.position);
        Run("wait 0.1");
        Assert.NotNull(Find("SliderMeleePirate"));
        // A drop at y 4, above every lane, adds no second unit.
        Run("wait 3", "drag IconMeleePirate 0 4", "drop");
        Assert.Single(Pirates);
    }

    [Fact]
    public void CoinsComeInWhileFightingAndStopWhilePaused()
    {
        PlayLevel(1);
        Run("wait 3");
        int coins = GameManager.Instance.CoinBuyPirates;
        // Coins rise from 20 to between 24 and 26 in 3 seconds of play, and then hold for 3
        // seconds while paused.
        Assert.InRange(coins, 24, 26);
        Assert.Equal(coins.ToString(), TextOf("TextCoinsBuyPirates"));
        Run("click ButtonPause", "wait 3");
        Assert.Equal(coins, GameManager.Instance.CoinBuyPirates);
    }

    [Fact]
    public void MeleeUnitAndEnemyTradeBlowsUntilTheEnemyDies()
    {
        PlayLevel(1, ("MeleePirate", 1));
        Run("wait 1.1");
        GameObject enemy = Enemies[0];
        Animator enemyAnimator = enemy.GetComponent<Animator>();
        PlaceInLaneOf(enemy, "IconMeleePirate", 2);
        BaseHealth unit = Pirates[0].GetComponent<BaseHealth>();
        Run("wait 8");
        // Assert.True with == is used because a destroyed object still exists as a reference; only
        // the engine's == makes it equal null.
        Assert.True(enemy == null);
        Assert.Equal("Die", enemyAnimator.lastTrigger);
        Assert.InRange(unit.CurrentHealth, 1, 99);
        Assert.Contains("sound: SwordAudio", Log);
    }

    [Fact]
    public void RangedUnitStopsAndShootsAnEnemyInRange()
    {
        PlayLevel(1, ("LongPirate", 1));
        Run("wait 1.1");
        BaseHealth enemy = Enemies[0].GetComponent<BaseHealth>();
        PlaceInLaneOf(enemy.gameObject, "IconLongPirate", 0);
        Transform unit = Pirates[0].transform;
        // A shot is logged by 4.6 seconds; the unit's x then holds for 0.5 seconds, which shows it
        // stopped, and within 2 more seconds the enemy has lost health.
        Run("wait 3.5");
        Assert.Contains("sound: ShootAudio", Log);
        float x = unit.position.x;
        Run("wait 0.5");
        Assert.Equal(x, unit.position.x);
        Run("wait 2");
        Assert.InRange(enemy.CurrentHealth, 0, 59);
    }

    [Fact]
    public void BombShotExplodesAndHurtsWhatIsInTheBlast()
    {
        PlayLevel(1, ("BombPirate", 1));
        Run("wait 1.1");
        BaseHealth enemy = Enemies[0].GetComponent<BaseHealth>();
        PlaceInLaneOf(enemy.gameObject, "IconBombPirate", 0);
        Run("wait 4.5");
        Assert.Contains("sound: BombAudio", Log);
        // The expected 25 is written as 60 - 20 - 15, two losses from a start of 60.
        Assert.Equal(60 - 20 - 15, enemy.CurrentHealth);
    }

    [Fact]
    public void PlacedBombKillsTheEnemyThatTouchesIt()
    {
        PlayLevel(1, ("Bomb", 1));
        Run("wait 1.1");
        GameObject enemy = Enemies[0];
        PlaceInLaneOf(enemy, "IconBomb", 5);
        Run("wait 6");
        Assert.True(enemy == null);
        Assert.Contains("sound: CarabinAudio", Log);
        // Clones of a root object are named with "(Clone)", so no Bomb(Clone) left means the
        // placed bomb was used up.
        Assert.Null(Find("Bomb(Clone)"));
    }

    [Fact]
    public void TheSecondKillDropsAnItemThatTheUnitPicksUp()
    {
        PlayLevel(1, ("MeleePirate", 1));
        Run("wait 1.1");
        PlaceInLaneOf(Enemies[0], "IconMeleePirate", 2);
        Run("wait 3.1");
        PlaceInLaneOf(Enemies.First(enemy => enemy.name.StartsWith("Crab")), "IconMeleePirate", 2);
        Run("wait 10");
        Assert.Matches("DrinkAudio|GoldAudio", Log);
    }

    [Fact]
    public void EnemiesAtTheBaseCostHealthUntilDefeat()
    {
        // Saving 1 under "0" unlocks level 2; after 17 seconds no enemies are left to come and
        // health is 90, and by 30 seconds it is 0, with the defeat panel showing and the game
        // paused.
        PlayLevel(2, ("0", 1));
        Run("wait 17");
        Assert.Equal("90", TextOf("TextMyHealth"));
        Assert.Equal("0", TextOf("TextCurrentEnemy"));
        Run("wait 13");
        Assert.Equal("0", TextOf("TextMyHealth"));
        Assert.NotNull(Find("PanelDefeat"));
        Assert.True(GameManager.Instance.IsPause);
        Run("click ButtonRetryGame", "wait 0.1");
        Assert.Null(Find("PanelDefeat"));
        Assert.Equal("100", TextOf("TextMyHealth"));
        // Retry restores full health and the level's 10 enemies.
        Assert.Equal("10", TextOf("TextCurrentEnemy"));
    }

    [Fact]
    public void VictoryRevealsStarsFromHealthAndPaysTheImprovement()
    {
        PlayLevel(1, ("CoinUnlockPirates", 1));
        Run("wait 27");
        Assert.Contains("Victory", Log);
        Assert.Contains("Ad shown", Log);
        Assert.NotNull(Find("Star3"));
        Assert.Null(Find("Star4"));
        // Three stars are shown, Star3 but no Star4, 3 is saved under key "0", and
        // CoinUnlockPirates rises from the saved 1 to 4.
        Assert.Equal(3, PlayerPrefs.GetInt("0"));
        Assert.Equal(4, PlayerPrefs.GetInt("CoinUnlockPirates"));
        Run("click ButtonNext", "wait 0.1");
        Assert.NotNull(Find("PanelSelectLevel"));
    }

    [Fact]
    public void PauseFreezesTimeUntilResume()
    {
        PlayLevel(1);
        Run("click ButtonPause", "wait 2");
        // While paused, timeScale is 0 and no enemy comes even after 2 seconds; unpaused, the
        // first enemy arrives within 1.1 seconds.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ad shown", Log);
        Assert.Empty(Enemies);
        Run("click ButtonResume", "wait 1.1");
        Assert.Single(Enemies);
        Assert.Null(Find("PanelGamePause"));
    }

    [Fact]
    public void RetryClearsTheFieldAndHomeAndBackLeaveTheLevel()
    {
        PlayLevel(1, ("MeleePirate", 1));
        Run("wait 1.1", "drag IconMeleePirate 0 0.9", "drop", "click ButtonPause", "click ButtonRetry", "wait 0.1");
        Assert.Empty(Enemies);
        Assert.Empty(Pirates);
        Assert.Null(Find("PanelGamePause"));
        Run("click ButtonPause", "click ButtonHome", "wait 0.1");
        Assert.NotNull(Find("PanelSelectLevel"));
        // Leaving through Home resets timeScale to 1 and logs MenuMusic a second time.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Regex.Matches(Log, "MenuMusic").Count);
        Run("click ButtonBackToMainMenu", "wait 0.1");
        Assert.NotNull(Find("ButtonPlay"));
    }
}
