/*
 * Runs the game's scripts as a console program. Main opens scene 0, reads one command per line
 * from standard input, runs it through Step and prints the active objects after each command that
 * parses. Step turns a line into the keys held for one or more Engine.Frame calls, or into a click
 * on the play button. Engine calls Build whenever a scene opens or a scene load takes effect.
 * Build lays out the menu, the restart screen or the level with fixed positions and sizes, and
 * fills inspector fields through Set by reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part: builds each scene's objects, holds the typed keys for the typed frames and
/// prints the scene as text after each line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Print writes decimal points and Step parses counts the same way on every machine,
        // whatever its locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Open(0);
        Print();
        string line;
        // The loop ends only at end of input, where ReadLine gives null; an empty line is passed
        // on, and Step rejects it.
        while ((line = Console.ReadLine()) != null)
        {
            // A rejected line runs no frame, so the scene is not printed again.
            if (Step(line))
            {
                Print();
            }
            else
            {
                Console.WriteLine("Can't read: " + line);
            }
        }
    }

    public static void Open(int scene)
    {
        // This must be set before Engine.Open, which calls build right away through Load.
        Engine.build = Build;
        Engine.Open(scene);
    }

    /// <summary>
    /// One typed line: "click", or KEYS [FRAMES] with KEYS "-" or KeyCode names joined by "+".
    /// </summary>
    public static bool Step(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "click")
        {
            // Takes the first active object, in creation order, that carries a BotonJugar; only
            // the menu builds one, so click is refused in the other scenes.
            BotonJugar boton = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BotonJugar>()).FirstOrDefault(b => b != null);
            if (boton == null)
            {
                return false;
            }
            // A click releases every key, so the frame after it runs with nothing held.
            Input.held.Clear();
            // Calls the button's handler directly, then runs one frame so that what it changes
            // passes through the player loop before Print.
            boton.jugar();
            Engine.Frame();
            return true;
        }

        // The count defaults to 1; "D+LeftShift 25" holds D and LeftShift for 25 frames, that is
        // 0.5 seconds at 0.02 per frame.
        int frames = 1;
        // Rejects an empty line, more than two words, and a count that is not a whole number of at
        // least 1, such as "D 0" or "D x".
        if (words.Length == 0 || words.Length > 2 || (words.Length == 2 && (!int.TryParse(words[1], out frames) || frames < 1)))
        {
            return false;
        }
        List<KeyCode> keys = new List<KeyCode>();
        // "-" means no keys, for idle frames; an empty name left by a doubled or trailing "+"
        // fails TryParse and rejects the whole line.
        foreach (string name in words[0] == "-" ? new string[0] : words[0].Split('+'))
        {
            // IsDefined rejects numbers outside the enum, such as "99", which TryParse accepts; a
            // number within range, such as "2", passes as the key with that value.
            if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key))
            {
                return false;
            }
            keys.Add(key);
        }
        // Keys are replaced, not added: each line names the whole set held for its frames, and any
        // key it leaves out is released.
        Input.held.Clear();
        Input.held.UnionWith(keys);
        // The same keys stay held through every frame, so GetKeyDown can be true at most in the
        // first of them.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return true;
    }

    static void Print()
    {
        // Time.time is the number of frames run times 0.02, so after 50 frames this prints 1.00.
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, time {Time.time:0.00}");
        // Only active objects are listed, in creation order, so the inactive Laser prefab stays
        // out.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            string text = $"  {o.name} ({p.x:0.00}, {p.y:0.00}) scale {o.transform.localScale.x:0.##}";
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                text += $" alpha {sprite.color.a:0.##}";
            }
            Animator anim = o.GetComponent<Animator>();
            if (anim != null)
            {
                // Lists only the bools that are true; trigger and state show whatever SetTrigger
                // and Play last set.
                text += " [" + string.Join(", ", anim.bools.Where(b => b.Value).Select(b => b.Key)) + "]";
                text += anim.trigger == null ? "" : " trigger " + anim.trigger;
                text += anim.state == null ? "" : " state " + anim.state;
            }
            Console.WriteLine(text);
        }
    }

    /// <summary>
    /// Scene 0 is the menu, 2 the screen that five deaths load; the level stands for 1, 3 and 4.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene == 0)
        {
            Menu();
        }
        else if (scene == 2)
        {
            Make("Reiniciar", 0, 0).AddComponent<ParaReiniciar>();
        }
        else
        {
            // Any index other than 0 and 2, negative ones included, builds this same level.
            Level();
        }
    }

    static void Menu()
    {
        Make("Jugar", 0, -1).AddComponent<BotonJugar>();
        Make("Titulo", 0, 1).AddComponent<MovUI>();
        GameObject fondo = Make("Fondo", 0, 0);
        fondo.AddComponent<Animator>();
        fondo.AddComponent<ParaElFondo>();
        // isFullScreen is in place before the component's Start, which Engine calls only on the
        // next Frame.
        Make("Resolucion", 0, 0).AddComponent<FixedResolution>().isFullScreen = true;
        // Menu and level each build their own audio controller; Engine keeps one across a load
        // only if it was marked with DontDestroyOnLoad.
        Audio();
    }

    static void Level()
    {
        Audio();
        // The ground is 20 wide, centred at x 8, so it spans -2 to 18, and its top is at -0.83 +
        // 0.5 = -0.33.
        Box(Make("Suelo", 8, -0.83f, "Ground"), 20, 1);

        // At y -0.25 with a 0.16 box, the player's bottom is at -0.33, resting on the ground's
        // top.
        GameObject player = Make("Player", 0, -0.25f, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Box(player, 0.16f, 0.16f);
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.ps = player.AddComponent<ParticleSystem>();
        movement.coordenadaX = 14.5f;
        movement.coordenadaY = 1;
        // The clips are bare AudioClips carrying only a name, so playing one with PlayOneShot
        // prints "Sound: Salto" or "Sound: Disparo".
        Set(movement, "colectar1", Clip("Salto"));
        Set(movement, "colectar2", Clip("Disparo"));

        GameObject laser = Make("Laser", 0, 0);
        laser.AddComponent<Animator>();
        Box(laser, 0.1f, 0.03f, true);
        laser.AddComponent<Rigidbody2D>().gravityScale = 0;
        laser.AddComponent<Laser>();
        // The prefab: only its copies take part.
        laser.SetActive(false);
        // Instantiate copies the active flag, so copies of this inactive prefab start inactive as
        // well.
        Set(Make("LasserPool", 0, 0).AddComponent<LasserPool>(), "lasserPrefab", laser);

        // A 0.4 height centred at -0.13 puts the door's bottom at -0.33, level with the ground's
        // top.
        GameObject puerta = Box(Make("Puerta", -1, -0.13f), 0.2f, 0.4f);
        puerta.AddComponent<Animator>();
        puerta.AddComponent<PUERTA>();
        Gem("Gema1", 0.8f);
        Gem("Gema2", 1.1f);
        GameObject checkpoint = Make("Checkpoint", 1.6f, -0.2f, "Checkpoint");
        checkpoint.AddComponent<Animator>();
        Box(checkpoint, 0.1f, 0.3f, true);
        Set(checkpoint.AddComponent<NewBehaviourScript>(), "sonido1", Clip("Checkpoint"));

        // Each step is 0.2 high and centred at -0.23, so its top is at -0.13; the walker on it
        // stands at -0.05 with a 0.16 box, so its bottom is at -0.13 as well.
        Box(Make("Escalon1", 3.5f, -0.23f, "Ground"), 1, 0.2f);
        Walker<MovConejo>("Conejo", 3.5f);
        Box(Make("Escalon2", 5.5f, -0.23f, "Ground"), 1, 0.2f);
        Walker<MovimientoPlataforma>("Plataforma", 5.5f);
        // EnemyN2 is solid and tagged Enemy, while EnemyN3 is a trigger tagged EnemyMatable.
        Enemy<EnemyN2>("EnemyN2", "Enemy", 7.5f, false);
        Enemy<EnemyN3>("EnemyN3", "EnemyMatable", 9.5f, true);

        ParaElAlcon alcon = Make("Alcon", 0, 1).AddComponent<ParaElAlcon>();
        alcon.lmiteIzquierdo = -1;
        alcon.limiteDerecho = 2;
        alcon.speed = 0.5f;
        ParaMurcielago murcielago = Make("Murcielago", 4, 1.3f).AddComponent<ParaMurcielago>();
        murcielago.lmiteIzquierdo = 3;
        murcielago.limiteDerecho = 6;
        murcielago.speed = 0.5f;
        GameObject aguila = Make("Aguila", 12, 1);
        aguila.AddComponent<Animator>();
        AguilaM aguilaM = aguila.AddComponent<AguilaM>();
        aguilaM.Distance = 1.5f;
        aguilaM.patrolPoints = new[] { Make("Punto1", 11, 1).transform, Make("Punto2", 13, 1).transform, Make("Punto3", 12, 1.5f).transform };

        Make("Pinchos", 14, 7.5f).AddComponent<PINCHOS>().detectionRadius = 8;
        Make("PinBajos", 15, -1).AddComponent<PinBajos>().detectionRadius = 1;
        Box(Make("PuertaFinal", 16, 0.15f, "PuertaFinal"), 0.2f, 0.1f, true);
        Box(Make("Puerta1", 17, -0.2f, "Puerta1"), 0.2f, 0.3f, true);

        CameraMovement camara = Make("Camara", 0, 0).AddComponent<CameraMovement>();
        camara.target = player.transform;
        camara.Target = player;
        camara.HaciaAdelante = 0.5f;
        camara.Smoothing = 5;
        GameObject nube = Make("Nube", 0, 2);
        nube.AddComponent<SpriteRenderer>();
        nube.AddComponent<CloudMovement>();
        // The five life markers Vida1 to Vida5 sit at x -1.7, -1.4, -1.1, -0.8 and -0.5, all at y
        // 2.5.
        movement.hud = Make("HUD", 0, 0).AddComponent<HUD>();
        movement.hud.vidas = Enumerable.Range(1, 5).Select(i => Make("Vida" + i, 0.3f * i - 2, 2.5f)).ToArray();
        Make("Pantalla", 0, 0).AddComponent<PANTALLAFULL>();
    }

    static void Audio()
    {
        GameObject audio = Make("ControladorAudio", 0, 0);
        audio.AddComponent<AudioSource>();
        audio.AddComponent<ControladorAudio>();
    }

    static void Gem(string name, float x)
    {
        GameObject gem = Make(name, x, -0.25f);
        gem.AddComponent<Animator>();
        Box(gem, 0.1f, 0.1f, true);
        Set(gem.AddComponent<GEMAS>(), "sonido1", Clip(name));
    }

    // Stands on a step, with its controladorSuelo ahead of its feet.
    static void Walker<T>(string name, float x) where T : MonoBehaviour, new()
    {
        GameObject walker = Make(name, x, -0.05f);
        walker.AddComponent<Rigidbody2D>();
        walker.AddComponent<Animator>();
        Box(walker, 0.16f, 0.16f);
        // The probe sits 0.1 to the right of the walker and at -0.12, just above the step's top.
        // As a child it is hidden with the walker's object and destroyed with it.
        Transform suelo = Make(name + "Suelo", x + 0.1f, -0.12f).transform;
        suelo.parent = walker.transform;
        T script = walker.AddComponent<T>();
        // MovConejo and MovimientoPlataforma must both declare controladorSuelo, distancia and
        // velocidad, or Set throws.
        Set(script, "controladorSuelo", suelo);
        Set(script, "distancia", 0.1f);
        Set(script, "velocidad", 0.3f);
    }

    static void Enemy<T>(string name, string tag, float x, bool trigger) where T : MonoBehaviour, new()
    {
        GameObject enemy = Make(name, x, -0.25f, tag);
        Box(enemy, 0.16f, 0.16f, trigger);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<SpriteRenderer>();
        T script = enemy.AddComponent<T>();
        Set(script, "speed", 0.5f);
        // The limit points are separate objects, not children of the enemy, 0.5 to either side of
        // its start.
        Set(script, "leftLimitTransform", Make(name + "Izq", x - 0.5f, -0.25f).transform);
        Set(script, "rightLimitTransform", Make(name + "Der", x + 0.5f, -0.25f).transform);
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Box(GameObject o, float width, float height, bool trigger = false)
    {
        // Boxes are solid unless trigger is passed as true.
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    // Sets a field as the inspector would, private [SerializeField] ones included.
    static void Set(Component component, string field, object value)
    {
        // A name that matches no field makes GetField return null and SetValue throw
        // NullReferenceException. With these flags GetField finds fields declared on the type
        // itself and public or protected inherited ones, but not private fields of a base class.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }
}
