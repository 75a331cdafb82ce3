using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/jobs.md, played in the example's scenes through the stand-in of the engine.
/// </summary>
public class JobTests
{
    internal static Transform Player => GameObject.FindWithTag("Player").transform;

    internal static int Scene => SceneManager.GetActiveScene().buildIndex;

    internal static GameObject Find(string name)
    {
        return Engine.objects.First(o => o.name == name);
    }

    internal static List<GameObject> ActiveLasers()
    {
        return Engine.objects.Where(o => o.name == "Laser(Clone)" && o.activeSelf).ToList();
    }

    // What the console shows while the line is played.
    internal static string Out(string line)
    {
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        Program.Step(line);
        Console.SetOut(console);
        return text.ToString();
    }

    // The menu's button loads the scene one build index after the current one.
    [Fact]
    public void PlayButton()
    {
        Program.Open(0);
        Program.Step("-");
        Program.Step("click");
        Assert.Equal(1, Scene);
    }

    // The title bobs by the amplitude, 0.1, around its start.
    [Fact]
    public void TitleBob()
    {
        Program.Open(0);
        Transform title = Find("Titulo").transform;
        Program.Step("- 80");
        Assert.Equal(1.1f, title.position.y, 2);
        Program.Step("- 156");
        Assert.Equal(0.9f, title.position.y, 2);
    }

    // The background's Animator plays its state Fondo.
    [Fact]
    public void Background()
    {
        Program.Open(0);
        Program.Step("-");
        Assert.Equal("Fondo", Find("Fondo").GetComponent<Animator>().state);
    }

    // A/D run at 1, LeftShift at 1.6 with the particles playing; the sprite faces the way it runs.
    [Fact]
    public void Run()
    {
        Program.Open(1);
        Program.Step("- 5");
        Transform player = GameObject.FindWithTag("Player").transform;

        // The first frame of a key only reads it; the run starts on the next.
        Program.Step("D");
        float x = player.position.x;
        Program.Step("D 50");
        Assert.Equal(x + 1f, player.position.x, 2);
        Assert.Equal(1f, player.localScale.x);

        Program.Step("LeftShift+A");
        x = player.position.x;
        Program.Step("LeftShift+A 25");
        Assert.Equal(x - 1.6f * 25 * Time.deltaTime, player.position.x, 2);
        Assert.Equal(-1f, player.localScale.x);
        Assert.True(player.GetComponent<ParticleSystem>().isPlaying);
    }

    // W on the ground jumps with its sound; falling is capped at 5; below y -0.6 the
    // player goes back to -0.25.
    [Fact]
    public void Jump()
    {
        Program.Open(1);
        Program.Step("- 5");
        Transform player = Player;
        Assert.Contains("Sound: Salto", Out("W"));
        Program.Step("- 10");
        Assert.True(player.position.y > -0.1f);

        player.position = new Vector3(0, 20, 0);
        Program.Step("- 50");
        Assert.Equal(-5f, player.GetComponent<Rigidbody2D>().velocity.y, 2);
        player.position = new Vector3(-5, -1, 0);
        Program.Step("-");
        Assert.Equal(-0.25f, player.position.y);
    }

    // E fires a pooled laser, with its sound, the way the player faces.
    [Fact]
    public void Shoot()
    {
        Program.Open(1);
        Program.Step("- 50");
        Transform player = Player;
        Assert.Contains("Sound: Disparo", Out("E"));
        Transform laser = ActiveLasers().Single().transform;
        Assert.Equal(player.position.x + 0.08f, laser.position.x, 2);
        Program.Step("- 5");
        Assert.True(laser.position.x > player.position.x + 0.5f);

        Program.Step("A");
        Program.Step("- 50");
        Program.Step("E");
        Program.Step("- 5");
        Assert.Contains(ActiveLasers(), l => l.transform.position.x < player.position.x - 0.5f);
    }

    // Each hit takes 1 of EnemyN3's 10 health, flashes it red 0.1 s and plays its sound;
    // at 0 it is stunned and gone 1 s later.
    [Fact]
    public void LasersHurtEnemies()
    {
        Program.Open(1);
        Program.Step("- 50");
        GameObject enemy = GameObject.FindWithTag("EnemyMatable");
        SpriteRenderer sprite = enemy.GetComponent<SpriteRenderer>();
        Player.position = new Vector3(8.5f, -0.25f, 0);
        string output = Out("E");
        for (int i = 0; i < 10 && sprite.color.g == 1; i++)
        {
            output += Out("-");
        }
        Assert.Equal(Color.red, sprite.color);
        Assert.Contains("Sound: EnemyN3", output);
        Assert.Empty(ActiveLasers());
        Program.Step("- 50");
        Assert.Equal(1f, sprite.color.g);

        for (int i = 1; i < 10; i++)
        {
            Program.Step("E");
            Program.Step("- 50");
        }
        Assert.True(enemy.GetComponent<Animator>().bools["Stunt"]);
        Assert.False(enemy == null);
        Program.Step("- 10");
        Assert.True(enemy == null);
    }

    // EnemyN2 walks from 7.5 to its right limit at 8, turns, and turns again at 7.
    [Fact]
    public void GroundEnemies()
    {
        Program.Open(1);
        Transform enemy = Find("EnemyN2").transform;
        Program.Step("- 60");
        Assert.Equal(-1f, enemy.localScale.x);
        Assert.True(enemy.position.x < 8);
        Program.Step("- 110");
        Assert.Equal(1f, enemy.localScale.x);
        Assert.True(enemy.position.x > 7);
    }

    // The hawk (-1 to 2) and the bat (3 to 6) turn back at their right limits.
    [Fact]
    public void Flyers()
    {
        Program.Open(1);
        Transform alcon = Find("Alcon").transform;
        Transform murcielago = Find("Murcielago").transform;
        Program.Step("- 215");
        Assert.Equal(-1f, alcon.localScale.x);
        Assert.InRange(alcon.position.x, 1.5f, 1.99f);
        Assert.InRange(murcielago.position.x, 5.5f, 5.99f);
    }

    // The eagle reaches its first point and heads for the second; it flies tilted at a
    // player within 1.5.
    [Fact]
    public void Eagle()
    {
        Program.Open(1);
        Transform aguila = Find("Aguila").transform;
        Program.Step("- 100");
        Assert.Equal(-1f, aguila.localScale.x);
        Assert.InRange(aguila.position.x, 11f, 11.5f);

        Player.position = new Vector3(aguila.position.x + 0.5f, -0.25f, 0);
        float distance = Vector3.Distance(aguila.position, Player.position);
        Program.Step("- 5");
        Assert.True(aguila.GetComponent<Animator>().bools["ataque"]);
        Assert.NotEqual(0f, aguila.eulerAngles.z);
        Assert.True(Vector3.Distance(aguila.position, Player.position) < distance);
    }

    // The rabbit turns at its step's edge; the player knocks the walker away and it stops.
    [Fact]
    public void Walkers()
    {
        Program.Open(1);
        Transform conejo = Find("Conejo").transform;
        Transform plataforma = Find("Plataforma").transform;
        Program.Step("- 150");
        Assert.InRange(conejo.position.x, 3f, 4f);
        Assert.Equal(180f, conejo.eulerAngles.y, 1);

        float x = plataforma.position.x;
        Player.position = plataforma.position + new Vector3(0.15f, 0, 0);
        Program.Step("- 10");
        Assert.True(plataforma.GetComponent<Animator>().bools["Idel"]);
        Assert.True(plataforma.position.x < x - 0.2f);
    }

    // A death plays Die and hides a life on the HUD, and the key held into it moves the
    // player no more; the level built anew shows all five.
    [Fact]
    public void Death()
    {
        Program.Open(1);
        Program.Step("- 5");
        GameObject player = GameObject.FindWithTag("Player");
        PlayerMovement movement = player.GetComponent<PlayerMovement>();
        Program.Step("A");
        player.transform.position = GameObject.FindWithTag("EnemyMatable").transform.position;
        Program.Step("A 5");
        Assert.True(player.GetComponent<Animator>().bools["Die"]);
        Assert.Equal(4, movement.hud.vidas.Count(v => v.activeSelf));
        float x = player.transform.position.x;
        Program.Step("A 20");
        Assert.Equal(x, player.transform.position.x);

        Program.Open(1);
        Program.Step("-");
        movement = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();
        Assert.Equal(5, movement.hud.vidas.Count(v => v.activeSelf));
    }

    // The checkpoint plays its sound and Recoge, and is gone 0.1 s later.
    [Fact]
    public void Checkpoints()
    {
        Program.Open(1);
        Program.Step("- 5");
        GameObject checkpoint = GameObject.FindWithTag("Checkpoint");
        Player.position = checkpoint.transform.position;
        Assert.Contains("Sound: Checkpoint", Out("- 2"));
        Assert.Equal("Recoge", checkpoint.GetComponent<Animator>().trigger);
        Assert.False(checkpoint == null);
        Program.Step("- 5");
        Assert.True(checkpoint == null);
    }

    // A gem bobs in place; touched, it plays its sound and Recoge and is gone.
    [Fact]
    public void Gems()
    {
        Program.Open(1);
        GameObject gema = Find("Gema2");
        Program.Step("- 80");
        Assert.Equal(-0.15f, gema.transform.position.y, 2);
        Player.position = gema.transform.position;
        Assert.Contains("Sound: Gema2", Out("- 6"));
        Assert.Equal("Recoge", gema.GetComponent<Animator>().trigger);
        Assert.True(gema == null);
    }

    // The door opens at a touch; P moves the player to (14.5, 1); Puerta1 and R load 3,
    // PuertaFinal 4.
    [Fact]
    public void DoorsAndKeys()
    {
        Program.Open(1);
        Program.Step("- 5");
        Assert.Contains("Log: Player collided with the door", Out("A 50"));
        Assert.True(Find("Puerta").GetComponent<Animator>().bools["abre"]);
        Program.Step("P");
        Assert.Equal(new Vector3(14.5f, 1, 0), Player.position);

        Player.position = Find("Puerta1").transform.position;
        Program.Step("-");
        Assert.Equal(3, Scene);
        Program.Step("-");
        Player.position = Find("PuertaFinal").transform.position;
        Program.Step("-");
        Assert.Equal(4, Scene);
        Program.Step("R");
        Assert.Equal(3, Scene);
    }

    // Near the player the spikes at 14 fall and those at 15 rise, each gone past its limit.
    [Fact]
    public void Spikes()
    {
        Program.Open(1);
        GameObject pinchos = Find("Pinchos");
        GameObject pinBajos = Find("PinBajos");
        Program.Step("- 5");
        Assert.Equal(7.5f, pinchos.transform.position.y);
        Assert.Equal(-1f, pinBajos.transform.position.y);
        Program.Step("P");
        Program.Step("- 40");
        Assert.True(pinchos == null);
        Assert.True(pinBajos.transform.position.y > -1);
        Program.Step("- 200");
        Assert.True(pinBajos == null);
    }

    // The camera eases to 0.5 ahead of the player, on the side it faces.
    [Fact]
    public void Camera()
    {
        Program.Open(1);
        Transform camara = Find("Camara").transform;
        Program.Step("- 100");
        Assert.Equal(Player.position.x + 0.5f, camara.position.x, 2);
        Program.Step("A");
        Program.Step("- 100");
        Assert.Equal(Player.position.x - 0.5f, camara.position.x, 2);
    }

    // The cloud drifts between x -2 and 3 at half transparency.
    [Fact]
    public void Clouds()
    {
        Program.Open(1);
        Transform nube = Find("Nube").transform;
        float min = 0;
        float max = 0;
        for (int i = 0; i < 2000; i++)
        {
            Program.Step("-");
            min = Math.Min(min, nube.position.x);
            max = Math.Max(max, nube.position.x);
        }
        Assert.InRange(min, -2.02f, -2f);
        Assert.InRange(max, 3f, 3.02f);
        Assert.Equal(0.5f, nube.GetComponent<SpriteRenderer>().color.a);
    }

    // The menu's sound controller outlives the load of the level and plays its clips.
    [Fact]
    public void SoundController()
    {
        Program.Open(0);
        Program.Step("-");
        ControladorAudio audio = ControladorAudio.instance;
        Program.Step("click");
        Program.Step("- 5");
        Assert.Contains("Sound: Salto", Out("W"));
        Assert.False(audio == null);
        Assert.Same(audio, ControladorAudio.instance);
    }

    // FixedResolution holds 1920x1080 full screen; C switches to a 550x550 window and back.
    [Fact]
    public void WindowSize()
    {
        Program.Open(0);
        Program.Step("-");
        Screen.SetResolution(800, 600, false);
        Program.Step("-");
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

        Program.Open(1);
        Program.Step("C");
        Assert.Equal((550, 550, false), (Screen.width, Screen.height, Screen.fullScreen));
        Program.Step("-");
        Program.Step("C");
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
    }

    // Every life shows when the scene starts; DesactivarVida(i) hides life i.
    [Fact]
    public void Lives()
    {
        Program.Open(1);
        HUD hud = Find("HUD").GetComponent<HUD>();
        hud.vidas[2].SetActive(false);
        Program.Step("-");
        Assert.All(hud.vidas, v => Assert.True(v.activeSelf));
        hud.DesactivarVida(2);
        Assert.False(hud.vidas[2].activeSelf);
        Assert.Equal(4, hud.vidas.Count(v => v.activeSelf));
    }

    // P on the restart screen loads the scene before it.
    [Fact]
    public void RestartScreen()
    {
        Program.Open(2);
        Program.Step("-");
        Program.Step("P");
        Assert.Equal(1, Scene);
    }
}
