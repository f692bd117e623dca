/*
 * Tests that play level one through the GameTest helpers and check its game rules. Each test
 * starts with PlayLevel, which is sometimes given stored key and value pairs. It then advances
 * play with Run steps: waits in seconds, and drag, drop and drop positions. Finally it checks
 * scene objects, UI values, GameManager state, PlayerPrefs or the Log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that play rests on, one group of cases a test.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Searches the scene again on every read, so a count taken after a kill or a pickup reflects
    /// objects spawned or destroyed by then.
    /// </summary>
    static GameObject[] Items => GameObject.FindGameObjectsWithTag("Power").Concat(GameObject.FindGameObjectsWithTag("Coin")).ToArray();

    [Fact]
    public void HealthBarShrinksAndZeroHealthKills()
    {
        PlayLevel(1);
        Run("wait 1.1");
        EnemyHealth enemy = Enemies[0].GetComponent<EnemyHealth>();
        enemy.TakeDamage(15);
        Assert.True(enemy.HealthSlide.activeSelf);
        // After 15 damage the bar's fill child is expected at three quarters of its full width.
        Assert.Equal(0.75f, enemy.HealthSlide.transform.GetChild(0).localScale.x);
        enemy.TakeDamage(50);
        // Fifty more damage is more than the 0.75 of health left, and health is expected to stop
        // at 0.
        Assert.Equal(0, enemy.CurrentHealth);
        Assert.Equal("Die", enemy.GetComponent<Animator>().lastTrigger);
        Assert.False(enemy.GetComponent<MeleeEnemyController>().enabled);
        Run("wait 1.1");
        // Unity's overloaded == treats a destroyed object as null, so this checks the enemy was
        // removed about 1.1 seconds after dying.
        Assert.True(enemy == null);
    }

    [Fact]
    public void PlacingCoolsDownAndIsRefusedShortOfCoins()
    {
        PlayLevel(1, ("MeleePirate", 1));
        Run("drag IconMeleePirate 0 0.9", "drop", "wait 2");
        // The third argument compares to two decimal places, so 0.333 matches.
        Assert.Equal(1 / 3f, Find("SliderMeleePirate").GetComponent<Slider>().value, 2);
        Assert.NotNull(Find("CountDownMeleePirate"));
        Run("wait 1.1");
        Assert.Null(Find("CountDownMeleePirate"));
        // Five coins is expected to be less than the unit's price, so the no-buy frame appears and
        // the second drop places nothing.
        GameManager.Instance.CoinBuyPirates = 5;
        Run("wait 0.02");
        Assert.NotNull(Find("FrameNoBuyMeleePirate"));
        Run("drag IconMeleePirate 0 -0.6", "drop");
        Assert.Single(Pirates);
    }

    [Fact]
    public void EnemyCountDropsOnlyOncePerEnemy()
    {
        PlayLevel(1);
        Run("wait 1.7");
        Assert.Equal("3", TextOf("TextCurrentEnemy"));
        Transform enemy = Enemies[0].transform;
        enemy.position = new Vector3(10, enemy.position.y, 0);
        Run("wait 1");
        Assert.Equal("3", TextOf("TextCurrentEnemy"));
    }

    [Fact]
    public void AnItemDropsOnEverySecondKillInLevelOne()
    {
        PlayLevel(1);
        Run("wait 3.1");
        Enemies[0].GetComponent<EnemyHealth>().TakeDamage(100);
        Assert.Empty(Items);
        Enemies[1].GetComponent<EnemyHealth>().TakeDamage(100);
        Assert.Single(Items);
        // The kill counter is expected back at 0 once the second kill has dropped an item.
        Assert.Equal(0, GameManager.Instance.EnemyDie);
    }

    [Fact]
    public void DrinkPowersAUnitUpAndACoinPaysThirty()
    {
        PlayLevel(1, ("MeleePirate", 1));
        Run("drag IconMeleePirate -6 0.9", "drop", "wait 0.1");
        Transform unit = Pirates[0].transform;
        GameObject[] items = Object.FindObjectOfType<SpawnerEnemys>().EnemyObjects[0].GetComponent<EnemyHealth>().Items;
        Object.Instantiate(items[0], unit.position, Quaternion.identity);
        Run("wait 1.1");
        Assert.Equal(90, unit.GetComponent<MeleePiratesController>().Damage);
        float x = unit.position.x;
        Run("wait 1");
        // Over one second the unit moves about 1.6 units, with a tolerance of 0.05 either way.
        Assert.InRange(unit.position.x - x, 1.55f, 1.65f);
        int coins = GameManager.Instance.CoinBuyPirates;
        Object.Instantiate(items[1], unit.position, Quaternion.identity);
        Run("wait 0.02");
        Assert.InRange(GameManager.Instance.CoinBuyPirates, coins + 30, coins + 32);
        Assert.Empty(Items);
    }

    [Fact]
    public void BombGoesOffWhenItsFuseEnds()
    {
        PlayLevel(1, ("Bomb", 1));
        // The bomb still exists at 7.9 seconds and is gone by 8.1, which bounds when the fuse
        // ends.
        Run("drag IconBomb -7 -0.6", "drop", "wait 7.9");
        Assert.NotNull(Find("Bomb(Clone)"));
        Run("wait 0.2");
        Assert.Null(Find("Bomb(Clone)"));
        Assert.NotNull(Find("BombFX(Clone)"));
        Assert.Contains("sound: CarabinAudio", Log);
    }

    [Fact]
    public void VictoryPaysNothingWithoutAnImprovement()
    {
        // Stores 4 under key "0". The unchanged 4 and zero unlock coins after victory show that no
        // reward was paid.
        PlayLevel(1, ("0", 4));
        Run("wait 25");
        Assert.Contains("Victory", Log);
        Assert.Equal(4, PlayerPrefs.GetInt("0"));
        Assert.Equal(0, PlayerPrefs.GetInt("CoinUnlockPirates"));
    }
}
