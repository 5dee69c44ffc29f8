using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test for each thing the game does, built by example/ and driven by its typed commands. The
// stand-in's state is static, so the tests run one at a time (one class) and each starts from a
// fresh load.
public class GameTests
{
    private static void Load(int scene) {
        Time.timeScale = 1;
        Input.Hold("Horizontal", 0);
        Input.Hold("Vertical", 0);
        Example.Start(scene);
        Run("wait 0.02");
    }

    private static void Run(params string[] lines) {
        foreach (var line in lines) Example.Run(line);
    }

    private static GameObject Find(string name) => Example.Find(name);
    private static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void Walk_FollowsTheHorizontalAxis_AndStopsDuringAHit() {
        Load(2);
        var player = Find("Player").transform;
        Run("hold Horizontal 1", "wait 1");
        var x = player.position.x;
        Assert.InRange(x, 4.5f, 5.5f);
        Run("enter Player Enemy_HitBox", "wait 1");
        Assert.False(Find("Player").GetComponent<PlayerMovement>().enabled);
        Assert.Equal(x, player.position.x);
    }

    [Fact]
    public void Attack_CostsTheEnemyOneHealth_IgnoresOtherColliders_AndHidesItAtZero() {
        Load(2);
        var sound = Find("Attack").GetComponent<AudioSource>();
        var enemy = Find("Enemy");
        Run("enter Attack Platform");
        Assert.False(sound.isPlaying);
        Run("enter Attack Enemy");
        Assert.Equal(2, enemy.GetComponent<Enemy>().enemy_Current_Health);
        Assert.True(sound.isPlaying);
        Run("enter Attack Enemy", "enter Attack Enemy", "wait 0.75");
        Assert.True(enemy.GetComponent<Animator>().GetBool("Die"));
        Assert.True(enemy.activeSelf);
        Run("wait 0.1");
        Assert.False(enemy.activeSelf);
    }

    [Fact]
    public void Enemy_PatrolsToPosBAndBack_FlippingAtEachTurn_AndHaltsWhileAttacking() {
        Load(2);
        var enemy = Find("Enemy").transform;
        Run("wait 0.5");
        Assert.InRange(enemy.position.x, 1.4f, 2f);
        Assert.Equal(-1, enemy.localScale.x);
        Run("wait 0.7");
        Assert.InRange(enemy.position.x, 2f, 2.8f);
        Assert.Equal(1, enemy.localScale.x);
        void StaysPutFor0_5s() {
            var x = enemy.position.x;
            Run("wait 0.5");
            Assert.Equal(x, enemy.position.x);
        }
        Run("enter Player Enemy_Range");
        StaysPutFor0_5s();
        Run("wait 1.3", "enter Attack Enemy", "enter Attack Enemy", "enter Player Enemy_Range");
        StaysPutFor0_5s(); // at health 1 too
        Run("wait 0.3", "enter Attack Enemy");
        StaysPutFor0_5s(); // and once dead
    }

    [Fact]
    public void EnemyAttack_SetsAttackingForAWhile_AndRearmsTheRangeAfter1_7s() {
        Load(2);
        var anim = Find("Enemy").GetComponent<Animator>();
        var range = Find("Enemy_Range").GetComponent<BoxCollider2D>();
        Run("enter Player Enemy_Range");
        Assert.True(anim.GetBool("Attacking"));
        Assert.False(anim.GetBool("isMoving"));
        Assert.True(Find("Enemy").GetComponent<AudioSource>().isPlaying);
        Assert.False(range.enabled);
        Run("wait 0.75");
        Assert.False(anim.GetBool("Attacking"));
        Assert.True(anim.GetBool("isMoving"));
        Assert.False(range.enabled);
        Run("wait 1");
        Assert.True(range.enabled);
    }

    [Fact]
    public void Hit_CostsOneHealth_RespawnsAtTheCheckpointAfter1_2s_AndHealStopsAtMax() {
        Load(2);
        var health = Find("Player").GetComponent<Health_Respawn>();
        Run("click Player UpdateCheckpoint 4 1", "enter Player Enemy_HitBox", "wait 1.1");
        Assert.Equal(2, health.current_Health);
        Assert.Equal(0, health.transform.position.x);
        Run("wait 0.15");
        Assert.Equal(new Vector3(4, 1, 0), health.transform.position);
        Assert.True(health.GetComponent<PlayerMovement>().enabled);
        Run("click Player Heal 5");
        Assert.Equal(3, health.current_Health);
    }

    [Fact]
    public void LethalHit_AfterNonLethalOnes_LoadsDefeatAfterTheDelayAndTheFade() {
        Load(2);
        Run("enter Player Enemy_HitBox", "wait 1.3", "enter Player Enemy_HitBox", "wait 1.3", "enter Player Enemy_HitBox", "wait 2.5");
        Assert.Equal("Level_1", Scene);
        Run("wait 0.2");
        Assert.Equal("Defeat", Scene);
    }

    [Fact]
    public void Lift_AsksForALevelFirst_HidesPromptsWhenPaused_ThenFillsAndLoadsTheNextScene() {
        Load(1);
        var progress = Find("Progress").GetComponent<Image>();
        Run("enter Player Lift", "hold Vertical 1", "wait 2.5");
        Assert.True(Find("Please_Select").activeSelf);
        Assert.False(Find("Lift_Indicator").activeSelf);
        Assert.False(progress.enabled);
        Run("press Escape", "wait 0.05");
        Assert.False(Find("Please_Select").activeSelf);
        Run("press Escape", "click Level_Select SelectLevel", "wait 1");
        Assert.True(Find("Lift_Indicator").activeSelf);
        Assert.InRange(progress.fillAmount, 0.45f, 0.55f);
        Run("hold Vertical 0", "wait 0.05");
        Assert.Equal(0, progress.fillAmount);
        var fired = 0;
        var triggerEvent = typeof(Lift).GetField("triggerEvent", BindingFlags.NonPublic | BindingFlags.Instance);
        ((UnityEvent)triggerEvent.GetValue(Find("Lift").GetComponent<Lift>())).AddListener(() => fired++);
        Run("hold Vertical 1", "wait 4");
        Assert.Equal(1, fired);
        Assert.Equal("Lobby", Scene);
        Run("wait 0.1");
        Assert.Equal("Level_1", Scene);
    }

    [Fact]
    public void Exit_LoadsTheNextSceneWhenThePlayerEnters() {
        Load(2);
        Run("enter Enemy Exit", "wait 2.1");
        Assert.Equal("Level_1", Scene);
        Run("enter Player Exit", "wait 2.1");
        Assert.Equal("Victory", Scene);
    }

    [Fact]
    public void OneWayPlatform_HoldingDownAfterTouchingIt_IgnoresItUntil0_5sAfterLettingGo() {
        Load(2);
        var player = Find("Player").GetComponent<CapsuleCollider2D>();
        var platform = Find("Platform").GetComponent<BoxCollider2D>();
        Run("hold Vertical -1", "wait 0.1");
        Assert.False(Physics2D.GetIgnoreCollision(player, platform));
        Run("enter Player Platform", "wait 0.1", "hold Vertical 0", "wait 0.4");
        Assert.True(Physics2D.GetIgnoreCollision(player, platform));
        Run("wait 0.15");
        Assert.False(Physics2D.GetIgnoreCollision(player, platform));
    }

    [Fact]
    public void Parallax_FollowsTheCameraByParallaxVal_AndLoopsByItsWidth() {
        Load(2);
        Run("move Camera 50 0", "wait 0.05");
        Assert.Equal(45, Find("Background").transform.position.x);
    }

    [Fact]
    public void PauseMenu_PausesContinuesRestartsAndGoesToMainMenu_WithTimeRunning() {
        Load(2);
        Run("press Escape", "wait 0.05");
        Assert.True(Find("Pause_Panel").activeSelf);
        Assert.False(Find("Pause_Button").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Run("press Escape", "wait 0.05");
        Assert.False(Find("Pause_Panel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        var player = Find("Player");
        Run("press Escape", "wait 0.05", "click Pause_Menu Restart", "wait 2.1");
        Assert.NotSame(player, Find("Player"));
        Assert.Equal("Level_1", Scene);
        Run("press Escape", "wait 0.05", "click Pause_Menu Main_Menu", "wait 2.1");
        Assert.Equal("Main_Menu", Scene);
    }

    [Fact]
    public void PauseMenu_QuitWhilePaused_QuitsAfterOneSecond() {
        Load(2);
        Run("press Escape", "wait 0.05", "click Pause_Menu Quit");
        Assert.True(Example.Run("wait 0.9"));
        Assert.False(Example.Run("wait 0.2"));
    }

    [Theory]
    [InlineData("NextLevel", "Victory")]
    [InlineData("MainMenu", "Main_Menu")]
    [InlineData("RestartLevel", "Level_1")]
    [InlineData("Victory", "Victory")]
    [InlineData("Defeat", "Defeat")]
    public void SceneController_FadesOutWaitsAndLoadsTheScene(string method, string scene) {
        Load(2);
        var controller = Find("Scene_Controller");
        Run($"click Scene_Controller {method}", "wait 1.9");
        Assert.True(controller.GetComponent<Animator>().GetBool("End"));
        Assert.Equal("Level_1", Scene);
        Run("wait 0.2");
        Assert.NotSame(controller, Find("Scene_Controller"));
        Assert.Equal(scene, Scene);
    }
}
