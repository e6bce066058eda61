// Does the host's part that Unity does for the scripts: lays out each scene in code as the editor would, reads keys
// from standard input a line a step, runs frames and prints what happened. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Engine.buildScene = Host.Build;
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
Engine.Step(Host.Frame);
int frame = 1;
for (string line; !Application.quitted && (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    if (words.Count > 0 && int.TryParse(words[0], out int frames)) words.RemoveAt(0);
    else frames = 1;
    if (words.FirstOrDefault() == "click")
    {
        GameObject.Find(string.Join(" ", words.Skip(1)))?.GetComponent<Button>()?.onClick.Invoke();
        words.Clear();
    }
    Host.Keys(words);
    for (int i = 0; i < frames; i++, frame++) Engine.Step(Host.Frame);
    Console.WriteLine($"frame {frame} | {Host.Report()}");
}

public static class Host
{
    public const float Frame = 1 / 50f;
    static readonly List<AudioSource> sources = new();

    // left and right set the horizontal axis; jump, fire and esc hold Jump, Fire1 and Escape.
    public static void Keys(IList<string> keys)
    {
        Input.held.Clear();
        Input.axes["Horizontal"] = (keys.Contains("right") ? 1 : 0) - (keys.Contains("left") ? 1 : 0);
        foreach (var key in keys) Input.held.Add(key switch { "jump" => "Jump", "fire" => "Fire1", "esc" => "Escape", _ => key });
    }

    // The names of the sounds played since the last call.
    public static List<string> Sounds()
    {
        var names = sources.SelectMany(s => s.played).Select(clip => clip.name).ToList();
        sources.ForEach(s => s.played.Clear());
        sources.RemoveAll(s => !s);
        return names;
    }

    public static string Report()
    {
        string scene = SceneManager.GetActiveScene().name, sounds = "sounds " + string.Join(" ", Sounds());
        var p = GameObject.FindGameObjectWithTag("Player");
        if (!p)
        {
            var preview = Engine.objects.FirstOrDefault(o => o.name.EndsWith("(Clone)"));
            return preview ? $"{scene} | preview {preview.name} | {sounds}" : $"{scene} | {sounds}";
        }
        var m = p.GetComponent<mininimPlayer>();
        var enemies = Engine.objects.Where(o => o.GetComponent<EnemyController>())
            .Select(o => $"{o.name} {o.transform.position} health {o.GetComponent<EnemyController>().health}");
        return $"{scene} | player {p.transform.position} health {m.health} alive {m.isAlive} invulnerable {m.invulnerable}"
            + $" | {GameObject.Find("HUD").GetComponent<Text>().text} | bar {GameObject.Find("HealthBar").GetComponent<Image>().sprite?.name}"
            + $" | camera {Camera.main.transform.position} | paused {Time.timeScale == 0} | {string.Join(", ", enemies)}"
            + $" | bullets {Engine.objects.Count(o => o.activeInHierarchy && o.GetComponent<Bullet>())} | {sounds}";
    }

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Menu": Menu(("Jogar", c => c.LoadScene("Selecao")), ("Sair", c => c.Sair())); break;
            case "Creditos": Menu(("Voltar", c => c.LoadScene("Menu"))); break;
            case "Selecao": Selecao(); break;
            case "Fase 1": case "Fase 2": case "Fase 3": Level(scene); break;
        }
    }

    static void Menu(params (string name, Action<ChangeScene> click)[] buttons)
    {
        var change = New("Canvas").AddComponent<ChangeScene>();
        foreach (var (name, click) in buttons) New(name, change.transform).AddComponent<Button>().onClick.AddListener(() => click(change));
    }

    static void Selecao()
    {
        New("Player", null, 0, -1);
        var select = New("Canvas").AddComponent<PlayerSelect>();
        select.players = new[] { "Mininim", "Mininina", "Robo" }.Select(name =>
        {
            var prefab = New(name);
            prefab.AddComponent<SpriteRenderer>();
            prefab.SetActive(false);
            return prefab;
        }).ToArray();
        select.next = New("Next", select.transform).AddComponent<Button>();
        select.previous = New("Previous", select.transform).AddComponent<Button>();
        select.select = New("Select", select.transform).AddComponent<Button>();
    }

    static void Level(string scene)
    {
        var cam = New("Main Camera", null, 0, 0.5f, "MainCamera");
        cam.transform.localPosition = new Vector3(0, 0.5f, -10);
        cam.AddComponent<Camera>();
        Box(New("Chao", null, 29, -0.5f), 82, 1, false);
        Box(New("Void", null, 29, -10, "Void"), 200, 2, true);

        var p = New("Mininim", null, 0, 0.5f, "Player");
        Box(p, 1, 1, false);
        p.AddComponent<Rigidbody2D>();
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<Animator>();
        var m = p.AddComponent<mininimPlayer>();
        m.health = 4;
        m.speed = 5;
        m.JumpForce = 350;
        m.fireRate = 0.5f;
        m.groundCheck = New("groundCheck", p.transform, 0, -0.55f).transform;
        m.bulletSpawn = New("bulletSpawn", p.transform, 0.8f, 0).transform;
        m.bulletObject = New("Bullet");
        m.bulletObject.AddComponent<Bullet>().speed = 10;
        Box(m.bulletObject, 0.2f, 0.2f, true);
        m.bulletObject.SetActive(false);
        m.PausePanel = New("PausePanel");
        New("Menu", m.PausePanel.transform).AddComponent<Button>().onClick.AddListener(() => m.LoadScene("Menu"));
        m.PausePanel.SetActive(false);
        var hurtbox = New("Hurtbox", p.transform);
        Box(hurtbox, 0.8f, 0.8f, true);
        Source(hurtbox).clip = Clip("DanoFX");
        hurtbox.AddComponent<PlayerTrigger>();

        var hud = New("HUD").AddComponent<Text>();
        int collectibles = 5;
        if (scene == "Fase 1") { p.AddComponent<PassarDeFase1>().TextoGUI = hud; collectibles = 30; }
        else if (scene == "Fase 2") { p.AddComponent<PassarDeFase2>().TextoGUI = hud; collectibles = 20; }
        else { var counter = p.AddComponent<PassarDeFase3>(); counter.TextoGUI = hud; counter.MudaText = 5; }

        var game = New("GameController").AddComponent<GameController>();
        game.mininintransform = p.transform;
        game.speedCam = 5;
        game.LimiteCamEsq = New("LimiteCamEsq", null, -2, 0).transform;
        game.LimiteCamDir = New("LimiteCamDir", null, 55, 0).transform;
        game.LimiteCamSup = New("LimiteCamSup", null, 0, 10).transform;
        game.LimiteCamBot = New("LimiteCamBot", null, 0, 0).transform;
        game.sfxSource = Source(game.gameObject);
        (game.JumpFX, game.LixoFX, game.DanoFX, game.PauseFX, game.MorteFX) = (Clip("JumpFX"), Clip("LixoFX"), Clip("DanoFX"), Clip("PauseFX"), Clip("MorteFX"));

        var bar = New("HealthBar").AddComponent<HealthBar>();
        bar.HealthBarUI = bar.gameObject.AddComponent<Image>();
        bar.bar = Enumerable.Range(0, 5).Select(i => new Sprite { name = "vida" + i }).ToArray();

        for (int i = 0; i < collectibles; i++) Box(New("Coletavel", null, 5 + i * 1.5f, 0.5f, "Coletavel"), 0.5f, 0.5f, true);
        var obstacle = New("Obstaculo", null, -4, 0.5f, "Obstaculo");
        Box(obstacle, 1, 1, true);
        obstacle.AddComponent<Obstaculo>().damage = 1;
        Enemy<Lenhador>("Lenhador", -9, 0.5f, true, 3, 6);
        Enemy<Urubu>("Urubu", -6, 3, false, 2, 4);

        var background = New("Fundo", null, 0, 0.5f);
        var parallax = background.AddComponent<Parallax>();
        parallax.background = background.transform;
        parallax.speed = 25;
    }

    static void Enemy<T>(string name, float x, float y, bool walks, int health, float distanceAttack) where T : EnemyController, new()
    {
        var o = New(name, null, x, y, "Enemy");
        Box(o, 1, 1, !walks);
        if (walks) o.AddComponent<Rigidbody2D>();
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<Animator>();
        var enemy = o.AddComponent<T>();
        enemy.groundCheck = New("groundCheck", o.transform, 0, -0.55f).transform;
        enemy.health = health;
        enemy.speed = 2;
        enemy.DistanceAttack = distanceAttack;
    }

    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static void Box(GameObject o, float width, float height, bool trigger)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static AudioSource Source(GameObject o)
    {
        var source = o.AddComponent<AudioSource>();
        sources.Add(source);
        return source;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
