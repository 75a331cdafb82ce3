using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>
/// The rules that the jobs rest on, grouped by script.
/// </summary>
public class RuleTests
{
    // PlayerMovement: W does nothing while the player is in the air.
    [Fact]
    public void NoJumpInTheAir()
    {
        Program.Open(1);
        Program.Step("- 5");
        Program.Step("W");
        Program.Step("- 5");
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        float velocity = body.velocity.y;
        Assert.DoesNotContain("Sound: Salto", Out("W"));
        Assert.True(body.velocity.y < velocity);
    }

    // PlayerMovement: a second E within a second of the first fires nothing.
    [Fact]
    public void ShotWaitsASecond()
    {
        Program.Open(1);
        Program.Step("- 50");
        Program.Step("E");
        Program.Step("- 10");
        Assert.DoesNotContain("Sound: Disparo", Out("E"));
        Assert.Single(ActiveLasers());
    }

    // PlayerMovement: before the fifth death the player comes back at the checkpoint it touched;
    // the fifth plays Die2, disables the player and loads scene 2.
    [Fact]
    public void FifthDeath()
    {
        Program.Open(1);
        Program.Step("- 5");
        GameObject player = GameObject.FindWithTag("Player");
        Transform enemy = GameObject.FindWithTag("EnemyMatable").transform;
        player.transform.position = GameObject.FindWithTag("Checkpoint").transform.position;
        Program.Step("- 5");
        string output = "";
        for (int i = 0; i < 5; i++)
        {
            player.transform.position = enemy.position;
            output += Out("- 110");
            if (i < 4)
            {
                Assert.Equal(1.6f, player.transform.position.x, 2);
            }
        }
        Program.Step("- 50");
        Assert.Contains("Log: Die2", output);
        Assert.True(player.GetComponent<Animator>().bools["Die2"]);
        Assert.False(player.activeSelf);
        Assert.Equal(2, Scene);
    }

    // LasserPool: with every laser in use, the next shot grows the pool by one.
    [Fact]
    public void PoolGrows()
    {
        Program.Open(1);
        Program.Step("- 50");
        for (int i = 0; i < 10; i++)
        {
            LasserPool.instance.RequestLaser();
        }
        Program.Step("E");
        Assert.Equal(11, ActiveLasers().Count);
    }

    // Laser: past x 50 the laser is put back in the pool, and the next shot takes it again.
    [Fact]
    public void LaserBackInPool()
    {
        Program.Open(1);
        Program.Step("- 50");
        Program.Step("P");
        Program.Step("E");
        GameObject laser = ActiveLasers().Single();
        Program.Step("- 170");
        Assert.True(laser.activeSelf);
        Program.Step("- 15");
        Assert.False(laser.activeSelf);
        Program.Step("E");
        Assert.True(laser.activeSelf);
    }

    // EnemyN2: the player's touch stuns it for 2 s without taking health, then it walks again.
    [Fact]
    public void EnemyContactStuns()
    {
        Program.Open(1);
        Program.Step("- 5");
        Transform enemy = GameObject.FindWithTag("Enemy").transform;
        Player.position = enemy.position - new Vector3(0.15f, 0, 0);
        string output = Out("-");
        float x = enemy.position.x;
        output += Out("- 95");
        Assert.Equal(x, enemy.position.x);
        Assert.True(enemy.GetComponent<Animator>().bools["stunt"]);
        output += Out("- 10");
        Assert.False(enemy.GetComponent<Animator>().bools["stunt"]);
        Assert.NotEqual(x, enemy.position.x);
        Assert.DoesNotContain("Sound: EnemyN2", output);
    }

    // ControladorAudio: the copy that a reloaded scene brings destroys itself; the first stays.
    [Fact]
    public void SecondSoundControllerGoes()
    {
        Program.Open(1);
        Program.Step("-");
        ControladorAudio audio = ControladorAudio.instance;
        Program.Step("R");
        Program.Step("-");
        Assert.Same(audio, ControladorAudio.instance);
        Assert.Single(Engine.objects, o => o.name == "ControladorAudio");
    }

    // AguilaM: once the player is out of Distance the eagle goes back to its patrol, untilted.
    [Fact]
    public void EagleLeavesOff()
    {
        Program.Open(1);
        Program.Step("- 5");
        Transform aguila = Find("Aguila").transform;
        Player.position = new Vector3(12.5f, -0.25f, 0);
        Program.Step("- 5");
        Assert.NotEqual(0f, aguila.eulerAngles.z);

        Player.position = new Vector3(0, -0.25f, 0);
        float x = aguila.position.x;
        Program.Step("- 5");
        Assert.Equal(0f, aguila.eulerAngles.z);
        Assert.False(aguila.GetComponent<Animator>().bools["ataque"]);
        Assert.True(aguila.position.x < x);
    }
}
