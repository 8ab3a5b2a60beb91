/*
 * Exercises combat and building in a level whose waves are switched off: enemies taking damage and
 * timed slows, the builder ship placing a tower, upgrading and selling, and towers firing bullets.
 * Each test starts from QuietLevel, which returns the level's ScoreManager. Time is then driven
 * with Host.Step, Host.Play and Host.PlayUntil so that frame-driven effects run before the
 * asserts. The level starts with 150 money, so each money assertion is written as that base plus
 * or minus the event's amount.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void TakeDamageLowersHealthAndTheBarThenAtZeroPaysAndIsGone()
    {
        ScoreManager score = QuietLevel();
        Enemy enemy = Spawn(0, -40);
        // Spawned enemies start at 100 health, so 40 damage leaves 60 and the bar fill is 60 / 100
        // = 0.6.
        enemy.TakeDamage(40);
        Assert.Equal(60f, enemy.health);
        Assert.Equal(0.6f, enemy.GetComponentInChildren<HealthBar>().bar.fillAmount);
        enemy.TakeDamage(60);
        // The enemy is gone only after a step. Unity's overloaded == makes a destroyed object
        // compare equal to null, which is why the check is written as enemy == null.
        Host.Step();
        Assert.True(enemy == null);
        // The kill pays 10 on top of the starting 150.
        Assert.Equal(150 + 10, score.money);
    }

    [Fact]
    public void SlowsAndTheFreezeLastTheirSeconds()
    {
        QuietLevel();
        Enemy enemy = Spawn(0, -40);
        AStarAi ai = enemy.GetComponent<AStarAi>();
        // A slow halves the base speed of 4 to 2. Checking at 0.9 s and again at 1.1 s brackets
        // the end of the one-second slow.
        enemy.MakeSlow(1);
        Host.Play(0.9f);
        Assert.Equal(2f, ai.speed);
        Host.Play(0.2f);
        Assert.Equal(4f, ai.speed);

        enemy.MakeSlowPlayer(1);
        Assert.Equal(2f, ai.speed);

        // The freeze holds the position for 0.5 s. After 0.6 s the speed is expected back at 4,
        // even though the one-second player slow began just before, and the enemy has moved.
        enemy.MakeFreeze(0.5f);
        Vector3 frozenAt = enemy.transform.position;
        Host.Play(0.4f);
        Assert.Equal(frozenAt, enemy.transform.position);
        Host.Play(0.2f);
        Assert.Equal(4f, ai.speed);
        Assert.NotEqual(frozenAt, enemy.transform.position);
    }
}

public class TowerGroundTests : GameTest
{
    [Fact]
    public void PlaceTowerSendsTheShipThatBuildsOnArrivalAndTakesTheCost()
    {
        ScoreManager score = QuietLevel();
        TowerGround spot = Find<TowerGround>("TowerGround");
        // A second spot that is watched for the layer change: it is moved to layer 2 while the
        // ship is out and back to 0 once the ship is home.
        GameObject other = Build.Spot(20, -12).gameObject;
        flying ship = GameObject.FindGameObjectWithTag("Builder").GetComponent<flying>();
        // placeTower only dispatches the ship: flying is switched off and money stays at 150. The
        // cost of 50 is taken when the tower appears, leaving 100.
        spot.placeTower(1);
        Assert.False(ship.enabled);
        Assert.Equal(2, other.layer);
        Assert.Equal(150, score.money);
        Assert.True(Host.PlayUntil(() => GameObject.FindGameObjectWithTag("Tower") != null, 3));
        Tower tower = GameObject.FindGameObjectWithTag("Tower").GetComponent<Tower>();
        Assert.Equal(100, score.money);
        Assert.Equal(50, tower.totalCost);
        Assert.Equal(spot.transform.position, tower.transform.position);
        Assert.True(spot.isTowerPlaced);
        Assert.True(UiSoundManager.btnBuild.isPlaying);
        // Spots return to layer 0, and flying is enabled again, only once the ship is within half
        // a unit of its start position.
        Assert.True(Host.PlayUntil(() => other.layer == 0, 10));
        Assert.True(ship.enabled);
        Assert.True(Vector3.Distance(ship.startPos, ship.transform.position) <= 0.5f);
    }

    [Fact]
    public void AShipThatTurnsHomeFromThe359SideOfAYawOfZeroStillEndsItsJobs()
    {
        Load("level");
        GameObject.Find("Waves").SetActive(false);
        // A yaw of zero at this position makes the ship's turn home cross the 0/359 degree
        // boundary. The sale must still finish and destroy the tower within 10 s.
        GameObject.FindGameObjectWithTag("Builder").transform.position = new Vector3(-5, 8, 10);
        GameObject.FindGameObjectWithTag("Builder").transform.rotation = Quaternion.identity;
        Host.Step();
        Tower tower = PlaceTower(1);
        tower.sellTower();
        Assert.True(Host.PlayUntil(() => tower == null, 10));
    }

    [Fact]
    public void PlaceTowerWithoutEnoughMoneyPlaysNotEnoughAndBuildsNothing()
    {
        ScoreManager score = QuietLevel();
        score.money = 80;
        // With 80 money, kind 4 is refused at once: the not-enough sound plays, nothing is built
        // and money is unchanged.
        Find<TowerGround>("TowerGround").placeTower(4);
        Assert.True(UiSoundManager.btnNotEnough.isPlaying);
        Host.Play(2);
        Assert.Null(GameObject.FindGameObjectWithTag("Tower"));
        Assert.Equal(80, score.money);
    }

    [Fact]
    public void UpdateTowerStatAndShowRangeTwrShowTheTowersFigures()
    {
        QuietLevel();
        TowerGround spot = Find<TowerGround>("TowerGround");
        // The texts are the tower prefab's figures as strings, with the attack speed carrying an
        // "s" suffix.
        spot.updateTowerStat(Build.towers[0]);
        Assert.Equal(new[] { "20", "25", "0.5s", "50" }, new[] { spot.attText.text, spot.ranText.text, spot.spdText.text, spot.cosText.text });
        spot.updateTowerStat(Build.towers[3]);
        Assert.Equal("25", spot.attText.text);
        spot.ShowRangeTwr(Build.towers[6]);
        Assert.True(spot.cylin.activeSelf);
        // The cylinder's x scale is expected to be 22 / 1.5, and it sits at y -3.
        Assert.Equal(22 / 1.5f, spot.cylin.transform.localScale.x);
        Assert.Equal(-3f, spot.cylin.transform.position.y);
    }
}

public class TowerCombatTests : GameTest
{
    [Fact]
    public void ATowerShootsAnEnemyInRangeUntilItDies()
    {
        ScoreManager score = QuietLevel();
        Tower tower = PlaceTower(1);
        Enemy enemy = Spawn(0, -22);
        // A 100 s freeze keeps the enemy fixed at a point the tower reaches, so the kill depends
        // only on the tower's shooting.
        enemy.MakeFreeze(100);
        Assert.True(Host.PlayUntil(() => enemy == null, 10));
        // Buying the tower left 100, and the kill adds 10.
        Assert.Equal(100 + 10, score.money);
        Assert.True(tower.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheOneXTowersFireTwoBullets()
    {
        QuietLevel();
        Tower tower = PlaceTower(1);
        Enemy enemy = Spawn(0, -45);
        enemy.MakeFreeze(100);
        // After one manual ShootAt and 1.5 s, health is expected to be 100 - 2 * 10, meaning two
        // bullets of 10 each.
        tower.ShootAt(enemy.gameObject);
        Host.Play(1.5f);
        Assert.Equal(100f - 2 * 10, enemy.health);
    }

    [Fact]
    public void ABulletWhoseEnemyIsGoneIsDestroyed()
    {
        QuietLevel();
        Tower tower = PlaceTower(2);
        Enemy enemy = Spawn(0, -45);
        tower.ShootAt(enemy.gameObject);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        // The target dies while the bullet is in flight, and within 0.04 s the bullet must have
        // destroyed itself.
        enemy.TakeDamage(1000);
        Host.Play(0.04f);
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void AnAreaBulletFromAThreeXTowerHurtsAndSlowsEveryEnemyInItsRadius()
    {
        QuietLevel();
        Tower tower = PlaceTower(3);
        Enemy target = Spawn(0, -45);
        Enemy near = Spawn(2, -45);
        // Enemies at x 0 and x 2 fall inside the area bullet's radius and the one at x 20 does
        // not. Only the first two take 15 damage and drop to speed 2.
        Enemy far = Spawn(20, -45);
        tower.ShootAt(target.gameObject);
        Host.Play(1.5f);
        Assert.Equal(new[] { 85f, 85f, 100f }, new[] { target.health, near.health, far.health });
        Assert.Equal(new[] { 2f, 2f, 4f }, new[] { target.GetComponent<AStarAi>().speed, near.GetComponent<AStarAi>().speed, far.GetComponent<AStarAi>().speed });
    }
}

public class UpgradeAndSellTests : GameTest
{
    [Fact]
    public void UpgradeOnePutsTowerUpInItsPlaceAndAddsItsCost()
    {
        ScoreManager score = QuietLevel();
        Tower tower = PlaceTower(1);
        // 80 is short of the upgrade's cost of 90, so the first call only plays not-enough. At 100
        // it goes through and leaves 10.
        score.money = 80;
        tower.upgradeTower(1);
        Assert.True(UiSoundManager.btnNotEnough.isPlaying);
        score.money = 100;
        tower.upgradeTower(1);
        // Path 1 puts a new tower prefab in place with totalCost 50 + 90 and the same TowerGround.
        // The old tower is moved down to y -150 and later destroyed.
        Assert.True(Host.PlayUntil(() => GameObject.Find("Tower 1-2 a_LOD1(Clone)") != null, 3));
        Tower next = GameObject.Find("Tower 1-2 a_LOD1(Clone)").GetComponentInChildren<Tower>();
        Assert.Equal(50 + 90, next.totalCost);
        Assert.Equal(10, score.money);
        Assert.Equal(tower.towerGR, next.towerGR);
        Assert.Equal(-150f, tower.transform.position.y);
        Assert.True(Host.PlayUntil(() => tower == null, 10));
    }

    [Fact]
    public void UpgradeTwoRaisesDamageAndTheNextCost()
    {
        ScoreManager score = QuietLevel();
        Tower tower = PlaceTower(1);
        Assert.Equal("20+10", tower.attText.text);
        GameObject spot = GameObject.FindGameObjectWithTag("TowerGround");
        // Path 2 keeps the same tower object. Once the ship arrives, damage goes from 10 to 15,
        // the attack text changes from 20+10 to 30+2, and the cost text becomes 112.
        tower.upgradeTower(2);
        Assert.Equal(2, spot.layer);
        Assert.True(Host.PlayUntil(() => tower.damage != 10, 3));
        Assert.Equal(15, tower.damage);
        Assert.Equal(50 + 90, tower.totalCost);
        Assert.Equal(10, score.money);
        Assert.Equal("112", tower.cosText.text);
        Assert.Equal("30+2", tower.attText.text);
        Assert.True(Host.PlayUntil(() => spot.layer == 0, 10));
        Assert.True(GameObject.FindGameObjectWithTag("Builder").GetComponent<flying>().enabled);
    }

    [Fact]
    public void SellTowerRefundsHalfOfTheTotalCostAndFreesTheSpot()
    {
        ScoreManager score = QuietLevel();
        Tower tower = PlaceTower(1);
        TowerGround spot = Find<TowerGround>("TowerGround");
        // Selling refunds half of totalCost 50, which is 25, on top of the 100 left after buying.
        tower.sellTower();
        Assert.True(Host.PlayUntil(() => !spot.isTowerPlaced, 3));
        Assert.Equal(100 + 25, score.money);
        Assert.True(Host.PlayUntil(() => tower == null, 10));
        Assert.Equal(0, spot.gameObject.layer);
    }

    [Fact]
    public void ShowSellInfoAndShowRangeShowTheirFigures()
    {
        QuietLevel();
        Tower tower = PlaceTower(1);
        // The sell text shows the refund of 25. This tower's range cylinder is scaled to 50 and
        // sits at y -3.
        tower.showSellInfo();
        Assert.Equal("25", tower.canvasUp.GetComponentInChildren<UnityEngine.UI.Text>().text);
        tower.showRange();
        GameObject range = GameObject.Find("RangeCylinder(Clone)");
        Assert.Equal(50f, range.transform.localScale.x);
        Assert.Equal(-3f, range.transform.position.y);
    }
}
