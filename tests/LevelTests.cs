/*
 * Plays the Beta level through the base class's frame driver. Each test loads it with or without
 * the wave spawner, then acts by holding keys, clicking buttons, or setting positions, energy and
 * health directly. It then checks the mech definition, the HUD texts, the enemies and the scenery.
 * LoadBeta fills the static player and mech fields that the tests read afterwards, so it has to
 * run before they are used.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Both are reassigned on every LoadBeta call; sharing them is workable only because the base
    /// class turns off parallel test runs.
    /// </summary>
    static GameObject player;
    static MechConstruct mech;

    /// Loads the level, with or without the wave spawner, and runs its first frame
    static void LoadBeta(bool enemies)
    {
        Load("Beta");
        // The spawner is switched before the first frame runs, so its state decides whether that
        // frame can drop the first enemy.
        Named("Wave Spawn").SetActive(enemies);
        Engine.Frame();
        player = Named("Player");
        mech = player.GetComponent<MechProperties>().definition;
    }

    static GameObject Enemy()
    {
        return GameObject.FindGameObjectWithTag("Enemy");
    }

    [Fact]
    public void LevelStartPlacesTheSavedMechAtTheSpawnPointWithItsHud()
    {
        // The base class saved a fresh default game; writing the save again here makes the level
        // read a missile on the back-left mount.
        DataHandler.instance.data.mech.backLeftWeapon = PieceDictionary.instance.backWeaponList[0];
        DataHandler.instance.saveData();
        LoadBeta(false);

        Assert.Equal(0f, player.transform.position.x, 3);
        Assert.Equal(1.5f, player.transform.position.y, 1);
        Assert.Equal(0f, player.transform.position.z, 3);
        Assert.Equal("Missle", mech.backLeftWeapon.pieceName);
        // Mass is a tenth of the mech's total weight, so for example a weight of 500 gives a mass
        // of 50.
        Assert.Equal(mech.getTotalWeight() / 10f, player.GetComponent<Rigidbody>().mass);
        Assert.Equal("Health: " + mech.totalHealth, Find<Text>("Health").text);
        Assert.Equal(200f, Find<RectTransform>("Energy Bar").sizeDelta.y, 1);
        Text main = Find<Text>("Main Weapon");
        Assert.Equal("Hand Gun: 500/500", main.text);
        // The main weapon starts selected, which the HUD shows as bold text.
        Assert.Equal(FontStyle.Bold, main.fontStyle);
        Assert.Equal("Missle: 30/30", Find<Text>("Back Left Weapon").text);
    }

    [Fact]
    public void PilotWalksStepsFliesTiltsLandsAndSwapsCameras()
    {
        LoadBeta(false);
        Frames(60);
        Frames(30, "w");
        Assert.True(player.transform.position.z > 1f);
        Assert.True(player.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"));

        Frames(10, "d");
        Assert.True(player.transform.position.x > 0.5f);
        // Sidestepping with d draws energy, so it sits below maximum right afterwards.
        Assert.True(mech.currentEnergy < mech.maximumEnergy);

        Frames(40, "space");
        Assert.True(player.transform.position.y > 3f);
        Assert.Contains("Jetpack", AudioSource.Played);
        // Holding w while flying tilts the mech forward, seen as a pitch that is not zero.
        Frames(5, "space", "w");
        Assert.NotEqual(0f, player.transform.eulerAngles.x, 1);
        // After 300 frames with no key held, the mech is back on the ground at 1.5, upright, and
        // its energy has refilled.
        Frames(300);
        Assert.Equal(1.5f, player.transform.position.y, 1);
        Assert.Equal(0f, player.transform.eulerAngles.x, 1);
        Assert.Equal(mech.maximumEnergy, mech.currentEnergy);

        PlayerPilot pilot = player.GetComponent<PlayerPilot>();
        // c switches to the first-person camera. p pauses and shows the pause menu; while paused,
        // 30 frames of w must leave z unchanged.
        Frames(1, "c");
        Assert.True(pilot.firstPCam.enabled && !pilot.thirdPCam.enabled);
        Frames(1, "p");
        Assert.True(GameMenuHandler.instance.paused && Named("Pause Menu").activeSelf);
        Vector3 place = player.transform.position;
        Frames(30, "w");
        Assert.Equal(place.z, player.transform.position.z, 2);
        Click("Resume");
        Assert.False(GameMenuHandler.instance.paused);
    }

    [Fact]
    public void SidestepAndFlightNeedEnergy()
    {
        LoadBeta(false);
        Frames(60);
        // The value keeps energy one below totalWeight even after a frame of regeneration. For
        // example, a weight of 400 and regeneration of 5 set 394, which regenerates to 399. So
        // neither the sidestep nor the jets may act: x velocity stays 0 and y does not rise.
        mech.currentEnergy = (int)mech.totalWeight - 1 - mech.body.energyRegeneration;
        Frames(1, "space", "d");
        Assert.Equal(0f, player.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.True(player.GetComponent<Rigidbody>().velocity.y <= 0f);
    }

    [Fact]
    public void WeaponsSwitchAndAMissileHomesOnTheAimedEnemy()
    {
        DataHandler.instance.data.mech.backLeftWeapon = PieceDictionary.instance.backWeaponList[0];
        DataHandler.instance.saveData();
        LoadBeta(true);
        GameObject enemy = Enemy();
        // With the spawner off and the enemy's pilot disabled, this enemy is the only target and
        // it does not act on its own.
        Named("Wave Spawn").SetActive(false);
        enemy.GetComponent<MechAIPilot>().enabled = false;
        Frames(150);

        // Key 4 selects the back-left weapon; the HUD bolds it and unbolds the main weapon.
        Frames(1, "4");
        Assert.Equal(FontStyle.Bold, Find<Text>("Back Left Weapon").fontStyle);
        Assert.Equal(FontStyle.Normal, Find<Text>("Main Weapon").fontStyle);
        Assert.Same(enemy, CrossHairCalculation.instance.aimedAt);

        // Zeroing lastShot before mouse0 lets the test fire at once, here and for the hand gun
        // below.
        mech.backLeftWeapon.lastShot = 0;
        Frames(1, "mouse0");
        Assert.Equal("Missle: 29/30", Find<Text>("Back Left Weapon").text);
        Assert.Contains("Missile", AudioSource.Played);
        MechConstruct target = enemy.GetComponent<MechProperties>().definition;
        Until(() => target.currentHealth < target.totalHealth, 200, "the missile hits");
        // One missile hit takes exactly 300 health.
        Assert.Equal(target.totalHealth - 300, target.currentHealth);

        Frames(1, "1");
        Assert.Equal(FontStyle.Bold, Find<Text>("Main Weapon").fontStyle);
        mech.mainWeapon.lastShot = 0;
        Frames(1, "mouse0");
        Assert.Equal("Hand Gun: 499/500", Find<Text>("Main Weapon").text);
        Assert.Contains("Bullet", AudioSource.Played);
    }

    [Fact]
    public void AKilledEnemyExplodesLosesItsCompassTagAndPaysItsReward()
    {
        LoadBeta(true);
        GameObject enemy = Enemy();
        Named("Wave Spawn").SetActive(false);
        Engine.Frame();
        MechProperties properties = enemy.GetComponent<MechProperties>();
        CompassManager.EnemyTag compassTag = Find<CompassManager.EnemyTag>();
        // The bearing is 0 with the player's default facing; turning the player 90 degrees about y
        // moves it to -90.
        Assert.Equal(0f, compassTag.bearing, 0);
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Frame();
        Assert.Equal(-90f, compassTag.bearing, 0);

        // The reward is 2% of the enemy's monetary value, truncated. For example, a value of 12345
        // gives 246.9, which pays 246.
        int reward = (int)(properties.definition.getTotalMonetaryValue() * 0.02f);
        // At a quarter of its health, the enemy shows its smoke object.
        properties.definition.currentHealth = properties.definition.totalHealth / 4;
        Engine.Frame();
        Assert.True(properties.smoke.gameObject.activeSelf);

        properties.definition.currentHealth = 0;
        Engine.Frame();
        Assert.Equal("Dead", enemy.tag);
        // This compares true once the tag component is destroyed, because destroyed objects equal
        // null.
        Assert.True(compassTag == null);
        Assert.NotNull(Named("Explosion(Clone)"));
        // 100000 is the starting money of the fresh save written by the base class.
        Assert.Equal(100000 + reward, DataHandler.instance.data.money);
        Assert.Equal("+" + reward, Find<Text>("Scrap Earned").text);
        Frames(200);
        // After 200 more frames, the dead enemy and its explosion are gone and the scrap text is
        // empty again.
        Assert.True(enemy == null && Named("Explosion(Clone)") == null);
        Assert.Equal(string.Empty, Find<Text>("Scrap Earned").text);

        // Dropping the player far below the level must mark it Dead within two frames.
        player.transform.position = new Vector3(0, -100, 0);
        Frames(2);
        Assert.Equal("Dead", player.tag);
    }

    [Fact]
    public void WavesDropAnEnemyAtOnceAndThenEveryInterval()
    {
        LoadBeta(true);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        // 20 * 60 frames plus five of slack must bring exactly one more enemy.
        Frames(20 * 60 + 5);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void EnemyApproachesFiresAndDodgesByHealth()
    {
        LoadBeta(true);
        Named("Wave Spawn").SetActive(false);
        GameObject enemy = Enemy();
        // The player starts 60 units away on z, with health large enough that the long fight below
        // cannot kill it.
        player.transform.position = new Vector3(0, 1.5f, -60);
        mech.totalHealth = mech.currentHealth = 1000000;
        Engine.Frame();
        StrictlyFireAction fire = enemy.GetComponent<StrictlyFireAction>();
        // At full health the enemy uses StrictlyFireAction.
        Assert.True(fire.IsActionInEffect);
        float start = Vector3.Distance(enemy.transform.position, player.transform.position);
        Until(() => Vector3.Distance(enemy.transform.position, player.transform.position) < start - 10, 1200, "the enemy closes in");
        MechConstruct definition = enemy.GetComponent<MechProperties>().definition;
        Until(() =>
        {
            // lastShot is zeroed on every check, so the enemy's weapon stays ready until a Bullet
            // or Missle clone appears.
            definition.getCurrentWeapon().lastShot = 0;
            return Named("Bullet(Clone)") != null || Named("Missle(Clone)") != null;
        }, 600, "the enemy fires");
        Until(() => mech.currentHealth < mech.totalHealth, 60, "the bullet hits the player");
        Assert.Equal("Health: " + mech.currentHealth, Find<Text>("Health").text);
        Transform agent = enemy.GetComponent<MechAIPilot>().MechNavigationAgent.transform;
        // The player jumps 80 units along x at the agent's depth, and the navigation agent must
        // follow it past x = 5.
        player.transform.position = new Vector3(80, 1.5f, agent.position.z);
        Until(() => agent.position.x > 5, 60, "the path follows the player");

        // At 40% of total health, FireAndDodgeAction replaces StrictlyFireAction. The wait below
        // needs StrictlyFireAction back in effect with the enemy under y = 2, that is, on the
        // ground again.
        definition.currentHealth = (int)(definition.totalHealth * 0.4f);
        Engine.Frame();
        Assert.False(fire.IsActionInEffect);
        Assert.True(enemy.GetComponent<FireAndDodgeAction>().IsActionInEffect);

        Until(() => fire.IsActionInEffect && enemy.transform.position.y < 2f, 1200, "firing again on the ground after the dodge");
        // At 15% StrictlyDodgeAction takes over, and the agent must end the dodge more than 0.75
        // units from where it began.
        definition.currentHealth = (int)(definition.totalHealth * 0.15f);
        Engine.Frame();
        StrictlyDodgeAction dodge = enemy.GetComponent<StrictlyDodgeAction>();
        Assert.True(dodge.IsActionInEffect);
        Vector3 dodgeStart = enemy.transform.position;
        Until(() => !dodge.IsActionInEffect, 300, "the dodge ends");
        Assert.True(Vector3.Distance(agent.position, dodgeStart) > 0.75f, "a lone enemy only strafes");
    }

    [Fact]
    public void SceneryTumblesAndTheWaterRisesAndFalls()
    {
        LoadBeta(false);
        Transform water = Named("Water").transform;
        float low = water.position.y, high = low;
        // 1200 frames are watched while the water's lowest and highest heights are recorded.
        for (int i = 0; i < 20 * 60; i++)
        {
            Engine.Frame();
            low = Mathf.Min(low, water.position.y);
            high = Mathf.Max(high, water.position.y);
        }
        // The full swing is 1.5, twice a 0.75 amplitude, checked to one decimal. The spinner only
        // has to have turned away from identity.
        Assert.Equal(2 * 0.75f, high - low, 1);
        Assert.NotEqual(Quaternion.identity.eulerAngles, Named("Spinner").transform.eulerAngles);
    }
}
