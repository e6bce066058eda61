using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads scenes as the example lays them out, holds keys as it does and steps frames of 1/50 s.
public class GameTests
{
    static GameTests() => Engine.buildScene = Host.Build;

    static void Load(string scene)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        Run(2);
        Host.Sounds();
    }

    static void Run(int frames, params string[] keys)
    {
        Host.Keys(keys);
        for (int i = 0; i < frames; i++) Engine.Step(Host.Frame);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static GameObject Find(string name) => GameObject.Find(name);
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static mininimPlayer Mininim => Player.GetComponent<mininimPlayer>();
    static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);
    static void Click(string button) => Find(button).GetComponent<Button>().onClick.Invoke();
    static List<GameObject> Bullets() => Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Bullet>()).ToList();

    [Fact]
    public void MenuButtonsLoadTheirScenesAfterHalfASecondOrQuit()
    {
        Load("Menu");
        Click("Jogar");
        Run(20);
        Assert.Equal("Menu", Scene);
        Run(10);
        Assert.Equal("Selecao", Scene);
        Load("Menu");
        Click("Sair");
        Assert.True(Application.quitted);
        Load("Creditos");
        Click("Voltar");
        Run(30);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void SelectCyclesThePreviewAndCarriesTheChoiceIntoFase1()
    {
        Load("Selecao");
        GameObject Preview() { Run(2); return Engine.objects.Single(o => o.name.EndsWith("(Clone)")); }
        Assert.Equal("Mininim(Clone)", Preview().name);
        Click("Previous");
        Assert.Equal("Robo(Clone)", Preview().name);
        Click("Next");
        Assert.Equal("Mininim(Clone)", Preview().name);
        Click("Next");
        var chosen = Preview();
        Assert.Equal("Mininina(Clone)", chosen.name);
        Click("Select");
        Run(1);
        Assert.Equal("Fase 1", Scene);
        Assert.True(chosen);
        Assert.Equal("Player", chosen.name);
        Assert.Equal(new Vector3(0, 2, 0), chosen.transform.position);
    }

    [Fact]
    public void WalkingSetsTheVelocityAndTurnsThePlayer()
    {
        Load("Fase 1");
        var body = Player.GetComponent<Rigidbody2D>();
        Run(10, "right");
        Assert.Equal(5, body.velocity.x);
        Assert.True(Player.transform.position.x > 0.5f);
        Assert.Equal(1, Player.transform.localScale.x);
        Run(1, "left");
        Assert.Equal(-5, body.velocity.x);
        Assert.True(Mininim.isLookLeft);
        Assert.Equal(-1, Player.transform.localScale.x);
    }

    [Fact]
    public void JumpPushesUpOnlyFromTheGround()
    {
        Load("Fase 1");
        var body = Player.GetComponent<Rigidbody2D>();
        Run(1, "jump");
        Assert.True(body.velocity.y > 6);
        Assert.Equal(new[] { "JumpFX" }, Host.Sounds());
        Run(5);
        float rising = body.velocity.y;
        Run(1, "jump");
        Assert.True(body.velocity.y < rising);
        Assert.Empty(Host.Sounds());
    }

    [Fact]
    public void FireShootsOneBulletPerFireRateTheWayThePlayerFacesUntilItHitsOrASecondPasses()
    {
        Load("Fase 1");
        Put("Mininim", 65, 0.5f);
        Run(20, "fire");
        Assert.Single(Bullets());
        Assert.True(Bullets()[0].transform.position.x > 66);
        Run(10, "fire", "left");
        Assert.Equal(2, Bullets().Count);
        Assert.True(Bullets()[1].transform.position.x < Player.transform.position.x - 1);
        Run(55);
        Assert.Empty(Bullets());
        Put("Urubu", 62, 0.5f);
        Run(1, "fire");
        Run(10);
        Assert.Equal(1, Find("Urubu").GetComponent<EnemyController>().health);
        Assert.Empty(Bullets());
    }

    [Fact]
    public void EscPausesAndResumesAndThePanelLeadsToTheMenu()
    {
        Load("Fase 1");
        var body = Player.GetComponent<Rigidbody2D>();
        Run(1, "esc");
        Assert.True(Mininim.PausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "PauseFX" }, Host.Sounds());
        Run(10, "left");
        Assert.Equal(0, body.velocity.x);
        Assert.False(Mininim.isLookLeft);
        Run(1, "esc");
        Assert.False(Mininim.PausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run(1);
        Run(1, "esc");
        Click("Menu");
        Run(1);
        Assert.Equal("Menu", Scene);
        Click("Jogar");
        Run(30);
        Assert.Equal("Selecao", Scene);
    }

    [Fact]
    public void AHitCostsOneHealthThenAboutTwoSecondsOfInvulnerabilityAndBelowTwoThePlayerDies()
    {
        Load("Fase 1");
        Put("Obstaculo", 0, 0.5f);
        Run(1);
        Assert.Equal(3, Mininim.health);
        Assert.Equal(new[] { "DanoFX" }, Host.Sounds());
        Put("Obstaculo", -4, 0.5f);
        Run(1);
        Put("Obstaculo", 0, 0.5f);
        Run(90);
        Assert.Equal(3, Mininim.health);
        Assert.True(Mininim.invulnerable);
        Run(35);
        Assert.False(Mininim.invulnerable);
        Mininim.health = 2;
        Put("Obstaculo", -4, 0.5f);
        Run(1);
        Put("Obstaculo", 0, 0.5f);
        Run(1);
        Assert.False(Mininim.isAlive);
        Assert.Contains("MorteFX", Host.Sounds());
        Assert.Equal(true, Player.GetComponent<Animator>().parameters["Death"]);
        var dead = Player;
        Run(140);
        Assert.True(dead);
        Run(15);
        Assert.False(dead);
        Assert.Equal(4, Mininim.health);
    }

    [Fact]
    public void AnEnemyCostsOneHealthWhetherItTouchesThePlayerAndTheHurtboxOrOnlyTheHurtbox()
    {
        Load("Fase 1");
        Put("Urubu", 0.5f, 0.5f);
        Run(1);
        Assert.Equal(3, Mininim.health);
        Run(125);
        Put("Urubu", -6, 3);
        Put("Lenhador", 0.5f, 0.5f);
        Run(1);
        Assert.Equal(2, Mininim.health);
        Assert.Equal(new[] { "DanoFX", "DanoFX" }, Host.Sounds());
    }

    [Fact]
    public void TheVoidKillsAndADeadPlayerNeitherMovesNorTakesDamage()
    {
        Load("Fase 1");
        Put("Mininim", 0, -10);
        Run(1);
        Assert.False(Mininim.isAlive);
        Assert.Equal(0, Mininim.health);
        Put("Mininim", 0, 0.5f);
        Run(125, "left");
        Assert.False(Mininim.invulnerable);
        Assert.False(Mininim.isLookLeft);
        Assert.Equal(0, Player.GetComponent<Rigidbody2D>().velocity.x);
        Put("Obstaculo", 0, 0.5f);
        Run(1);
        Assert.Equal(0, Mininim.health);
    }

    [Fact]
    public void CollectingEveryItemOfALevelLoadsTheNext()
    {
        Load("Fase 1");
        foreach (var (hud, next) in new[] { ("Lixo: 1 / 30", "Fase 2"), ("Fotos: 1 / 20", "Fase 3"), ("Mudas: 4 / 5", "Creditos") })
        {
            Run(1);
            Host.Sounds();
            var items = Engine.objects.Where(o => o.CompareTag("Coletavel")).ToList();
            foreach (var item in items)
            {
                Player.transform.position = item.transform.position;
                Run(1);
                if (item != items[0]) continue;
                Assert.False(item);
                Assert.Equal(new[] { "LixoFX" }, Host.Sounds());
                Assert.Equal(hud, Find("HUD").GetComponent<Text>().text);
            }
            Assert.Equal(next, Scene);
        }
    }

    [Fact]
    public void EnemiesTurnToAndChaseThePlayerOnlyWithinTheirDistance()
    {
        Load("Fase 1");
        Run(20);
        Assert.Equal(new Vector3(-9, 0.5f, 0), Find("Lenhador").transform.position);
        Assert.Equal(new Vector3(-6, 3, 0), Find("Urubu").transform.position);
        Put("Mininim", -11.5f, 0.5f);
        Put("Urubu", -8.5f, 2.5f);
        Run(20);
        Assert.True(Find("Lenhador").transform.position.x < -9.5f);
        Assert.True(Vector2.Distance(Find("Urubu").transform.position, Player.transform.position) < 3);
        Assert.True(Find("Lenhador").GetComponent<SpriteRenderer>().flipX);
        Assert.True(Find("Urubu").GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void AnEnemyHitFlashesRedForATenthOfASecondAndBelowOneHealthItIsGone()
    {
        Load("Fase 1");
        var urubu = Find("Urubu").GetComponent<EnemyController>();
        var sprite = urubu.GetComponent<SpriteRenderer>();
        urubu.DamageEnemy(1);
        Assert.Equal(Color.red, sprite.color);
        Run(4);
        Assert.Equal(Color.red, sprite.color);
        Run(3);
        Assert.Equal(Color.white, sprite.color);
        urubu.DamageEnemy(1);
        Run(1);
        Assert.False(urubu);
    }

    [Fact]
    public void TheHealthBarShowsTheSpriteForThePlayersHealth()
    {
        Load("Fase 1");
        var bar = Find("HealthBar").GetComponent<Image>();
        Assert.Equal("vida4", bar.sprite.name);
        Put("Obstaculo", 0, 0.5f);
        Run(1);
        Assert.Equal("vida3", bar.sprite.name);
    }

    [Fact]
    public void TheCameraFollowsThePlayerAndIsHeldAtTheLeftRightAndBottomLimits()
    {
        Load("Fase 1");
        var cam = Camera.main.transform;
        Put("Mininim", 20, 0.5f);
        Run(60);
        Assert.Equal(20, cam.position.x, 0.1);
        Put("Mininim", 67, 0.5f);
        Run(100);
        Assert.Equal(55, cam.position.x, 0.2);
        Put("Mininim", -11, 0.5f);
        Run(150);
        Assert.Equal(-2, cam.position.x, 0.2);
        Put("Mininim", -11, -5);
        Run(60);
        Assert.Equal(0, cam.position.y, 0.2);
    }

    [Fact]
    public void TheBackgroundShiftsAgainstTheCamera()
    {
        Load("Fase 1");
        Put("Mininim", 10, 0.5f);
        Run(30);
        Assert.True(Find("Fundo").transform.position.x < -2);
    }
}
