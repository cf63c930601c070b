// Each test loads the example's scenes and plays them with typed commands and the frame loop.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static engine state (Engine.Live, GameStages.killCount, Console.Out), so the
/// assembly attribute above runs them one at a time instead of in parallel.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Lines go to Example.Run in the given order, so each command sees the effects of the ones
    /// before it.
    /// </summary>
    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Example.Run(line);
        }
    }

    /// <summary>
    /// Console.Out is swapped for a StringWriter only while the lines run, and the finally block
    /// restores the old writer even when a line throws, so later tests still print normally.
    /// </summary>
    static string Output(params string[] lines)
    {
        StringWriter writer = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(writer);
        try
        {
            Play(lines);
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }

    static T Find<T>(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();

    /// <summary>
    /// Matches the exact name over every live object; indexing [0] on an empty result throws, which
    /// fails the test.
    /// </summary>
    static GameObject[] Named(string name) => Engine.Live().Where(o => o.name == name).ToArray();

    static string Shown(string name) => Named(name)[0].GetComponent<Text>().text;

    /// <summary>
    /// Checks the condition before each frame and steps at most 1500 frames; if it is already true,
    /// no frame is stepped, and if it never becomes true, the final assert fails the test.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1500 && !done(); i++)
        {
            Engine.Step();
        }
        Assert.True(done());
    }

    // Starts a game of that many levels from the menu and plays until the stage.
    static GameStages Game(int levels, int stage)
    {
        Example.Start();
        // killCount is static; resetting it here keeps the kill texts checked later from depending
        // on a value an earlier test left, such as the 4 set in
        // EndScreenButtonResetsTheKillCountAndReturnsToTheMenu.
        GameStages.killCount = 0;
        Play("call Options SetNumberofLevels " + levels, "call MainMenu PlayGame", "wait 0.04");
        GameStages stages = Find<GameStages>("GameStagesTag");
        Until(() => stages.levelStage == stage);
        return stages;
    }

    static void AimAt(GameObject target, float distance)
    {
        Vector3 p = target.transform.position;
        target.GetComponent<NavMeshAgent>().speed = 0;
        Named("Player")[0].transform.position = p - new Vector3(0, 0, distance);
        // Setting the speed to 0 freezes the target, and the player stands distance units towards
        // -z of it. The mouse gets the target's x and z, which land on the world point as the
        // MouseTarget check shows. Invariant formatting writes the numbers with a dot in any
        // culture. The Shift press and release toggles aiming on, and Mouse0 stays held, so the
        // gun keeps firing until it is released.
        Play(FormattableString.Invariant($"mouse {p.x} {p.z}"), "wait 0.04", "hold LeftShift", "release LeftShift", "hold Mouse0");
    }

    static void KillGuardians(EnemyTemplates enemies)
    {
        enemies.mobs.ForEach(mob => UnityEngine.Object.Destroy(mob));
        // Destroying the guardians does not lower the counter here, so it is zeroed by hand; the
        // 0.1 s wait lets the stage logic see zero and move on.
        enemies.aliveMobNum = 0;
        Play("wait 0.1");
    }

    [Fact]
    public void MenuPlaysItsMusic()
    {
        Example.Start();
        Music music = Find<Music>("MusicTag");
        Assert.Same(music.menuMusic, music.musicPlayer.clip);
        Assert.True(music.musicPlayer.isPlaying);
    }

    [Fact]
    public void PlayStopsTheMenuMusicAndLoadsTheGame()
    {
        Example.Start();
        AudioSource menuPlayer = Find<Music>("MusicTag").musicPlayer;
        Play("call MainMenu PlayGame", "wait 0.02");
        Assert.False(menuPlayer.isPlaying);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void QuitLogsAndEndsTheProgram()
    {
        Example.Start();
        Assert.Contains("Application quit", Output("call MainMenu QuitGame"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LinkButtonOpensItsAddress()
    {
        Example.Start();
        Assert.Contains("OpenURL https://www.youtube.com/watch?v=dQw4w9WgXcQ", Output("call MainMenu rickroll"));
    }

    [Fact]
    public void SlidersSetMixerVolumesInDecibels()
    {
        Example.Start();
        VolumeControls volume = Named("Options")[0].GetComponent<VolumeControls>();
        Play("call Options SetLevel 0.5", "call Options SetEffectsMixerLevel 0.25");
        Assert.True(volume.mixer.GetFloat("musicVol", out float music));
        Assert.True(volume.effectsMixer.GetFloat("effectsVol", out float effects));
        // 20·log10(0.5) ≈ -6.02 dB and 20·log10(0.25) ≈ -12.04 dB; the checks hold to two
        // decimals.
        Assert.Equal(-6.02, music, 2);
        Assert.Equal(-12.04, effects, 2);
    }

    [Fact]
    public void LevelsSliderSetsTheNumberOfLevels()
    {
        Example.Start();
        Play("call Options SetNumberofLevels 5");
        Assert.Equal(5, LevelNumber.finalLevelNumber);
        Assert.Equal("LEVEL NUMBER: 5", Named("LevelText")[0].GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void LevelIsGeneratedFromTheEntryRoomAndRegistered()
    {
        GameStages stages = Game(3, 0);
        Play("wait 1.1");
        Assert.Equal(Vector3.zero, Assert.Single(Named("EntryRoom")).transform.position);
        Assert.Equal("1", Shown("LevelNumText"));
        Assert.Equal("Ghouls killed: 0", Shown("KillCount"));
        RoomTemplates templates = Find<RoomTemplates>("RoomTemplatesTag");
        Until(() => stages.levelStage == 1);
        Assert.True(templates.realRooms.Count >= 5);
        // The order matters: realRooms must be the rooms without a closedRoom component, in the
        // same sequence.
        Assert.Equal(templates.rooms.Where(r => !r.GetComponent<closedRoom>()), templates.realRooms);
        foreach (GameObject room in templates.rooms)
        {
            Vector3 p = room.transform.position;
            Assert.InRange(Math.Max(Math.Abs(p.x), Math.Abs(p.z)), 0, 40);
            // Cells are 10 units wide on a 9×9 grid centred on the origin: a room at (20, 0, -10)
            // lies in row -10/10+4 = 3, column 20/10+4 = 6, and ±40 map to 0 and 8.
            Assert.Equal(p, templates.allSegments[(int)(p.z / 10 + 4)][(int)(p.x / 10 + 4)].transform.position);
        }
    }

    [Fact]
    public void SpawnPointsSealWhereTheyMeetAndEndAtTheEdge()
    {
        Game(3, 0);
        RoomTemplates templates = Find<RoomTemplates>("RoomTemplatesTag");
        // A RoomBT at (20,0,0) and a RoomTB at (20,0,20) leave the cell (20,0,10) between them,
        // and exactly one ClosedRoom must fill it, not two.
        UnityEngine.Object.Instantiate(templates.bottomRooms.First(r => r.name == "RoomBT"), new Vector3(20, 0, 0), Quaternion.identity);
        UnityEngine.Object.Instantiate(templates.topRooms.First(r => r.name == "RoomTB"), new Vector3(20, 0, 20), Quaternion.identity);
        UnityEngine.Object.Instantiate(templates.bottomRooms.First(r => r.name == "RoomBT"), new Vector3(0, 0, 30), Quaternion.identity);
        Play("wait 0.5");
        GameObject seal = Assert.Single(Engine.Live(), o => o.name != "SpawnPoint" && o.transform.position.Equals(new Vector3(20, 0, 10)));
        Assert.Equal("ClosedRoom", seal.name);
        // The room placed at z = 30 leads to z = 40, the grid's edge, where a single EndB must
        // appear.
        Assert.Equal(new Vector3(0, 0, 40), Assert.Single(Named("EndB")).transform.position);
    }

    [Fact]
    public void WallsUpFillsTheGridMarksTheExitAndSpawnsGuardians()
    {
        GameStages stages = Game(3, 1);
        RoomTemplates templates = Find<RoomTemplates>("RoomTemplatesTag");
        EnemyTemplates enemies = Find<EnemyTemplates>("EnemyTemplatesTag");
        int real = templates.realRooms.Count;
        // One guardian for each i in 0..real/4 with real > 2 + 4i: 5 real rooms give 1 (5 > 2, but
        // not 5 > 6), and 7 give 2 (7 > 2 and 7 > 6).
        int guardians = Enumerable.Range(0, 1 + real / 4).Count(i => real - (2 + 4 * i) > 0);
        Assert.Equal(guardians, enemies.aliveMobNum);
        Play("wait 1.1");
        // aliveMobNum is already set when stage 1 begins, but the mobs list only fills after the
        // wait.
        Assert.Equal(guardians, enemies.mobs.Count);
        Assert.DoesNotContain(templates.allSegments.SelectMany(row => row), cell => cell == null);
        Assert.Equal(templates.realRooms.Last().transform.position, stages.exitMarker.transform.position);
    }

    [Fact]
    public void StagesFollowGuardiansAndBoss()
    {
        GameStages stages = Game(2, 2);
        Assert.True(stages.playerBody.activeSelf && stages.playerHealthBar.activeSelf);
        EnemyTemplates enemies = Find<EnemyTemplates>("EnemyTemplatesTag");
        KillGuardians(enemies);
        Assert.Equal(3, stages.levelStage);
        Assert.Single(Named("LevelBoss"));
        Assert.True(stages.enemyHealthBar.activeSelf);
        // The flag is cleared directly rather than by shooting the boss, to test only the stage
        // change.
        enemies.isLevelBossAlive = false;
        Play("wait 0.02");
        Assert.Equal(4, stages.levelStage);
        Assert.False(stages.enemyHealthBar.activeSelf);

        // In a one-level game stage 3 is reached without killing anything, and that stage brings a
        // FinalBoss with no guardians.
        Game(1, 3);
        Assert.Single(Named("FinalBoss"));
        Assert.Empty(Named("Guardian"));
    }

    [Fact]
    public void GuardiansChaseThePlayer()
    {
        Game(3, 2);
        GameObject guardian = Named("Guardian")[0];
        Vector3 player = Named("Player")[0].transform.position;
        float before = Vector3.Distance(guardian.transform.position, player);
        Play("wait 1");
        // The distance must shrink by about 2 in one second, within rounding to one decimal.
        Assert.Equal(before - 2, Vector3.Distance(guardian.transform.position, player), 1);
    }

    [Fact]
    public void PlayerWalksSlowerWhileAimingAndFacesTheMouse()
    {
        Game(3, 0);
        GameObject player = Named("Player")[0];
        Play("axis Horizontal 1", "wait 1", "axis Horizontal 0");
        // Full Horizontal input for 1 s moves 3.5 units; after Shift toggles aiming on, the same
        // second of Vertical input moves only 0.8.
        Assert.Equal(3.5, player.transform.position.x, 1);
        Play("hold LeftShift", "release LeftShift", "wait 0.02", "axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.Equal(0.8, player.transform.position.z, 1);
        Play("mouse 3.5 10", "wait 0.04");
        Assert.Equal(new Vector3(3.5f, 0, 10), Named("MouseTarget")[0].transform.position);
        // The player stands at x = 3.5 and the target at (3.5, 0, 10) lies straight ahead along
        // +z, so forward.z is 1.
        Assert.Equal(1, player.transform.forward.z, 3);
    }

    [Fact]
    public void ShiftTogglesAimingAndTheGunFiresWhileAiming()
    {
        Game(3, 0);
        GunScript gun = Named("Gun")[0].GetComponent<GunScript>();
        Play("hold Mouse0", "wait 1");
        // Holding fire without aiming produces no bullet.
        Assert.Empty(Named("Bullet"));
        Play("hold LeftShift", "release LeftShift", "wait 0.5");
        Assert.True(gun.isAiming && gun.aimGuides.activeSelf);
        GameObject first = Assert.Single(Named("Bullet"));
        // A bullet leaves along the gun's forward direction at 25 units per second.
        Assert.Equal(gun.transform.forward * 25, first.GetComponent<Rigidbody>().velocity);
        Play("wait 0.7");
        // A destroyed object compares equal to null, so after 1.2 s in all the first bullet is
        // gone while one newer bullet exists.
        Assert.True(first == null);
        Assert.Single(Named("Bullet"));
        Play("hold LeftShift", "release LeftShift", "wait 1.1");
        Assert.False(gun.isAiming || gun.aimGuides.activeSelf);
        // Toggling aiming off stops the firing, and 1.1 s later no bullet is left.
        Assert.Empty(Named("Bullet"));
    }

    [Fact]
    public void BulletKillsAGuardian()
    {
        Game(3, 2);
        EnemyTemplates enemies = Find<EnemyTemplates>("EnemyTemplatesTag");
        int alive = enemies.aliveMobNum;
        GameObject guardian = Named("Guardian")[0];
        AimAt(guardian, 3);
        // At 25 units per second a bullet covers the 3 units in 0.12 s, well within the 0.3 s
        // wait.
        Play("wait 0.3");
        Assert.True(guardian == null);
        Assert.Equal(alive - 1, enemies.aliveMobNum);
        Assert.Equal("Ghouls killed: 1", Shown("KillCount"));
        Sounds sounds = Find<Sounds>("SoundTag");
        Assert.Same(sounds.enemyDeathSound, sounds.soundPlayer.clip);
    }

    [Fact]
    public void BulletTakesFourFromTheLevelBoss()
    {
        Game(2, 2);
        KillGuardians(Find<EnemyTemplates>("EnemyTemplatesTag"));
        GameObject boss = Named("LevelBoss")[0];
        AimAt(boss, 4);
        Play("wait 0.3");
        // The test expects 26 health after 0.3 s of fire from 4 units away, which the UI text must
        // mirror.
        Assert.Equal(26, boss.GetComponent<Enemy_BossGuardian>().currentHealth);
        Assert.Equal("26", Shown("EnemyHealthText"));
        Sounds sounds = Find<Sounds>("SoundTag");
        Assert.Same(sounds.enemyHitSound, sounds.soundPlayer.clip);
    }

    [Fact]
    public void FinalBossDiesAndTheExitShowsSuccess()
    {
        GameStages stages = Game(1, 3);
        GameObject boss = Named("FinalBoss")[0];
        Text bossHealth = Named("EnemyHealthText")[0].GetComponent<Text>();
        AimAt(boss, 4);
        // With Mouse0 held from AimAt, the 11 s of fire must kill the final boss; releasing it
        // stops the firing before the exit check.
        Play("wait 11", "release Mouse0");
        Assert.True(boss == null);
        Assert.Equal(4, stages.levelStage);
        Assert.Equal("0", bossHealth.text);
        Sounds sounds = Find<Sounds>("SoundTag");
        Assert.Same(sounds.enemyDeathSound, sounds.soundPlayer.clip);
        // With only one level, reaching the exit ends the game and shows the success text instead
        // of starting a new level.
        Named("Player")[0].transform.position = stages.exitMarker.transform.position;
        Play("wait 1.1");
        Assert.False(stages.playerBody.activeSelf);
        Assert.Equal("Levels: 1 | Ghouls killed: 1", Shown("SuccessText"));
    }

    [Fact]
    public void ExitStartsTheNextLevel()
    {
        GameStages stages = Game(2, 2);
        EnemyTemplates enemies = Find<EnemyTemplates>("EnemyTemplatesTag");
        KillGuardians(enemies);
        UnityEngine.Object.Destroy(Named("LevelBoss")[0]);
        enemies.isLevelBossAlive = false;
        RoomTemplates templates = Find<RoomTemplates>("RoomTemplatesTag");
        GameObject oldRoom = templates.rooms[0];
        Named("Player")[0].transform.position = stages.exitMarker.transform.position;
        Play("wait 1.1");
        // Reaching the exit raises the static levelNum, destroys the old rooms, hides the player
        // at the origin and hides the controls intro before the next level builds.
        Assert.Equal(2, GameStages.levelNum);
        Assert.Equal("2", Shown("LevelNumText"));
        Assert.True(oldRoom == null);
        Assert.False(stages.playerBody.activeSelf);
        Assert.Equal(Vector3.zero, stages.playerBody.transform.position);
        Assert.Equal(0, Named("ControlsIntro")[0].GetComponent<Image>().color.a);
        // The new level runs through its stages again, and the player reappears once stage 3 is
        // reached.
        Until(() => stages.levelStage == 3);
        Assert.True(stages.playerBody.activeSelf);
        Assert.True(templates.realRooms.Count >= 5);
    }

    [Fact]
    public void GuardianContactHurtsThePlayerOnceASecond()
    {
        Game(3, 2);
        GameObject player = Named("Player")[0];
        Named("Guardian")[0].transform.position = player.transform.position;
        Play("wait 0.5");
        PlayerFunctions functions = Find<PlayerFunctions>("PlayerFunctionsTag");
        // Contact in the first 0.5 s leaves 16 health, and one more second brings it to 12, so
        // contact costs 4 health each time and hits at most once a second.
        Assert.Equal(16, functions.currentHealth);
        Play("wait 1");
        Assert.Equal(12, functions.healthBar.slider.value);
        Assert.Equal("12", Shown("HealthText"));
        Assert.Equal(0.6f, functions.healthBar.fill.color.g, 3);
        Sounds sounds = Find<Sounds>("SoundTag");
        Assert.Same(sounds.playerHitSound, sounds.soundPlayer.clip);
    }

    [Fact]
    public void BossContactKillsThePlayerAndShowsFailure()
    {
        GameStages stages = Game(1, 3);
        Named("FinalBoss")[0].transform.position = stages.playerBody.transform.position;
        Play("wait 2.5");
        // After 2.5 s of contact with the final boss the health reaches -1, and the player is
        // hidden behind the failure text.
        Assert.Equal(-1, Find<PlayerFunctions>("PlayerFunctionsTag").currentHealth);
        Sounds sounds = Find<Sounds>("SoundTag");
        Assert.Same(sounds.playerDeathSound, sounds.soundPlayer.clip);
        Assert.False(stages.playerBody.activeSelf);
        Assert.Equal("Level 1 out of 1 | Ghouls killed: 0", Shown("FailureText"));
    }

    [Fact]
    public void EndScreenButtonResetsTheKillCountAndReturnsToTheMenu()
    {
        Game(3, 0);
        GameStages.killCount = 4;
        Play("call Canvas resetGame", "wait 0.02");
        // resetGame sets the static count back to 0 and loads the menu scene, build index 0.
        Assert.Equal(0, GameStages.killCount);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void GameMusicPlaysWhenNoneIsPlayingAndMChangesIt()
    {
        Game(3, 0);
        Music music = Find<Music>("MusicTag");
        Assert.Contains(music.musicPlayer.clip, music.soundtrack);
        music.musicPlayer.Stop();
        Play("wait 0.02");
        // Stopping the player by hand shows that the game music restarts itself whenever nothing
        // is playing.
        Assert.True(music.musicPlayer.isPlaying);
        Assert.Contains("Music reloaded", Output("hold M", "release M", "wait 0.02"));
        Assert.True(music.musicPlayer.isPlaying);
    }

    [Fact]
    public void ControlsIntroFadesAsThePlayerWalksFromTheCentre()
    {
        Game(3, 0);
        Image image = Named("ControlsIntro")[0].GetComponent<Image>();
        Assert.Equal(1, image.color.a, 3);
        Play("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
        // At 3.5 units per second, 0.5 s moves the player 1.75 units, so the alpha is (3 - 1.75) /
        // 3 ≈ 0.417, falling to zero 3 units from the centre.
        Assert.Equal((3 - 1.75) / 3, image.color.a, 2);
    }

    [Fact]
    public void DestroyerDestroysA2DColliderThatEntersIt()
    {
        Example.Start();
        GameObject bin = new GameObject("Bin");
        bin.AddComponent<Destroyer>();
        bin.AddComponent<Collider2D>().isTrigger = true;
        GameObject crate = new GameObject("Crate");
        crate.AddComponent<Collider2D>();
        crate.transform.position = new Vector3(5, 0, 0);
        Play("wait 0.1");
        // Both boxes are 1 unit wide, so they overlap only when |dx|·2 < 1 + 1. At x = 5 that
        // fails, while at x = 0.5 it holds (1 < 2). The bin's own isTrigger is enough for the
        // message.
        Assert.True(crate != null);
        crate.transform.position = new Vector3(0.5f, 0, 0);
        Play("wait 0.02");
        Assert.True(crate == null && bin != null);
    }
}
