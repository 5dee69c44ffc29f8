// The start: the host's part of the game. When the stand-in loads a scene it builds the scene's
// objects and sets their serialized fields as the Inspector would, and it reads typed commands as
// input (see README.md).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    private const float FrameLength = 1f / 60;
    private static readonly string[] hidden = { "Pause_Panel", "Lift_Indicator", "Please_Select" };
    private static bool quit;

    public static void Main() {
        Start(0);
        while (!quit && Console.ReadLine() is string line) Run(line);
    }

    // Loads a scene of the build list; the program starts with scene 0.
    public static void Start(int scene) {
        quit = false;
        SceneManager.buildScenes = new[] { "Main_Menu", "Lobby", "Level_1", "Victory", "Defeat" };
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        Application.quitting -= Quit;
        Application.quitting += Quit;
        SceneManager.LoadScene(scene);
        Engine.Frame(FrameLength);
    }

    private static void Quit() {
        quit = true;
        Console.WriteLine("quit");
    }

    private static void Build(Scene scene) {
        Console.WriteLine($"scene {scene.buildIndex} {scene.name}");
        var controller = Make("Scene_Controller", null, typeof(Scene_Controller), typeof(Animator));
        var control = controller.GetComponent<Scene_Controller>();
        Set(control, "anim", controller.GetComponent<Animator>());
        if (scene.name == "Lobby" || scene.name == "Level_1") {
            var player = Make("Player", null, typeof(CapsuleCollider2D), typeof(Rigidbody2D), typeof(Animator),
                typeof(PlayerMovement), typeof(Health_Respawn), typeof(One_Way_Platform));
            player.tag = "Player";
            Set(player.GetComponent<Health_Respawn>(), "max_Health", 3f, "scene_Control", control);
            Make("Attack", player, typeof(BoxCollider2D), typeof(AudioSource), typeof(Attack_Hit));
            var menu = Make("Pause_Menu", null, typeof(Pause_Menu), typeof(AudioSource), typeof(AudioSource));
            var sounds = menu.components.OfType<AudioSource>().ToArray();
            Set(menu.GetComponent<Pause_Menu>(), "pause_Menu", Make("Pause_Panel", menu), "pause_Button", Make("Pause_Button", menu),
                "scene_Control", control, "openUI", sounds[0], "selectUI", sounds[1]);
            if (scene.name == "Lobby") {
                var lift = Make("Lift", null, typeof(BoxCollider2D), typeof(Lift)).GetComponent<Lift>();
                var progress = Make("Progress", null, typeof(Image)).GetComponent<Image>();
                progress.enabled = false;
                Set(lift, "interaction_Indicator", Make("Lift_Indicator", null), "please_Select", Make("Please_Select", null),
                    "pause_Menu", menu.GetComponent<Pause_Menu>(), "progress_Indicator", progress, "scene_Control", control,
                    "level_Select", Make("Level_Select", null, typeof(Level_Select)).GetComponent<Level_Select>(),
                    "triggerEvent", Event(lift.Level1), "failEvent", Event(lift.PleaseSelectLevel));
            } else {
                var enemy = Make("Enemy", null, typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(Enemy));
                enemy.tag = "Enemy";
                var posB = Make("Enemy_B", null).transform;
                posB.position = new Vector3(3, 0, 0);
                Set(enemy.GetComponent<Enemy>(), "enemy_Max_Health", 3f, "posA", Make("Enemy_A", null).transform, "posB", posB);
                Make("Enemy_Range", enemy, typeof(BoxCollider2D), typeof(Enemy_Attack));
                Make("Enemy_HitBox", enemy, typeof(BoxCollider2D), typeof(Enemy_Hit));
                Make("Platform", null, typeof(BoxCollider2D)).tag = "OneWayPlatform";
                var background = Make("Background", null, typeof(SpriteRenderer), typeof(Parallax));
                background.GetComponent<SpriteRenderer>().bounds.size.x = 20;
                Set(background.GetComponent<Parallax>(), "cam", Make("Camera", null), "parallaxVal", 0.5f);
                Make("Exit", null, typeof(BoxCollider2D), typeof(Next_Level));
            }
        }
        // Awake runs once the fields are set, as in a loaded scene.
        foreach (var o in Engine.objects.ToArray()) o.SetActive(!hidden.Contains(o.name));
    }

    private static GameObject Make(string name, GameObject parent, params Type[] components) {
        var o = new GameObject(name);
        o.SetActive(false);
        o.transform.parent = parent?.transform;
        foreach (var type in components) o.AddComponent(type);
        return o;
    }

    // Sets serialized fields by name and value, in pairs.
    private static void Set(Component script, params object[] pairs) {
        for (int i = 0; i < pairs.Length; i += 2)
            script.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, pairs[i + 1]);
    }

    private static UnityEvent Event(UnityAction call) {
        var e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    // Runs one typed command; false once the application has quit.
    public static bool Run(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            switch (words.FirstOrDefault()) {
                case null: break;
                case "hold": Input.Hold(words[1], Number(words[2])); break;
                case "press": Input.Press(Enum.Parse<KeyCode>(words[1])); break;
                case "wait":
                    for (int i = (int)Math.Round(Number(words[1]) / FrameLength); i > 0 && !quit; i--) Engine.Frame(FrameLength);
                    break;
                case "enter": Contact(Find(words[1]), Find(words[2]), "OnTriggerEnter2D"); break;
                case "exit": Contact(Find(words[1]), Find(words[2]), "OnTriggerExit2D"); break;
                case "click": Click(Find(words[1]), words[2], words.Skip(3).Select(Number).ToArray()); break;
                case "move": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), 0); break;
                case "show": Show(Find(words[1])); break;
                default: Console.WriteLine($"unknown command: {words[0]}"); break;
            }
        } catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException) {
            Console.WriteLine(e is IndexOutOfRangeException ? $"missing number: {line}" : e.Message);
        }
        return !quit;
    }

    private static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    // Objects of the loaded scene, inactive ones included.
    public static GameObject Find(string name) =>
        Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException($"unknown object: {name}");

    // As in the physics engine: nothing while either side is inactive, its collider is off or its body isn't simulated.
    private static void Contact(GameObject a, GameObject b, string message) {
        Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
        if (new[] { colliderA, colliderB }.Any(c => c == null || !c.enabled || !c.gameObject.activeInHierarchy
            || c.GetComponentInParent<Rigidbody2D>()?.simulated == false)) return;
        a.SendMessage(message, colliderB);
        b.SendMessage(message, colliderA);
    }

    // As a UI button or a UnityEvent calls a public method; numbers fill int, float and Vector2 parameters.
    private static void Click(GameObject o, string methodName, float[] numbers) {
        foreach (var script in o.components) {
            var method = script.GetType().GetMethod(methodName);
            if (method == null) continue;
            int n = 0;
            method.Invoke(script, method.GetParameters().Select(p => p.ParameterType == typeof(Vector2)
                ? new Vector2(numbers[n++], numbers[n++]) : Convert.ChangeType(numbers[n++], p.ParameterType)).ToArray());
            return;
        }
        throw new ArgumentException($"unknown method: {methodName}");
    }

    // What the Inspector shows: public and [SerializeField] fields, public properties, with the stand-in's state.
    private static void Show(GameObject o) {
        Console.WriteLine($"{o.name}: active {o.activeSelf}, position {o.transform.position}, scale {o.transform.localScale}");
        foreach (var script in o.components) {
            var shown = script.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => !m.DeclaringType.IsAssignableFrom(typeof(Component)))
                .Select(m => m is FieldInfo f && (f.IsPublic || f.IsDefined(typeof(SerializeField))) ? (m.Name, f.GetValue(script))
                    : m is PropertyInfo p && p.GetMethod.IsPublic ? (m.Name, p.GetValue(script)) : (null, null))
                .Where(m => m.Name != null)
                .Select(m => $"{m.Name} {(m.Item2 is IEnumerable e && m.Item2 is not string ? string.Join(" ", e.Cast<object>()) : m.Item2)}");
            // A collider's line names the objects whose colliders it ignores.
            if (script is Collider2D own) {
                var ignored = string.Join(" ", Engine.objects.SelectMany(x => x.components.OfType<Collider2D>())
                    .Where(c => Physics2D.GetIgnoreCollision(own, c)).Select(c => c.name));
                if (ignored != "") shown = shown.Append($"ignores {ignored}");
            }
            Console.WriteLine($"  {script.GetType().Name}: {string.Join(", ", shown)}");
        }
    }
}
