using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/jobs.md, played in the example's scenes through the stand-in of the engine.
/// </summary>
public class JobTests
{
    // Job 4: A/D run at 1, LeftShift at 1.6 with the particles playing; the sprite faces the way it runs.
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
        Assert.Equal(x - 1.6f * 25 * 0.02f, player.position.x, 2);
        Assert.Equal(-1f, player.localScale.x);
        Assert.True(player.GetComponent<ParticleSystem>().isPlaying);
    }

    // Job 12: a death plays Die and hides a life on the HUD; the level built anew shows all five.
    [Fact]
    public void Death()
    {
        Program.Open(1);
        Program.Step("- 5");
        GameObject player = GameObject.FindWithTag("Player");
        PlayerMovement movement = player.GetComponent<PlayerMovement>();
        player.transform.position = GameObject.FindWithTag("EnemyMatable").transform.position;
        Program.Step("- 5");
        Assert.True(player.GetComponent<Animator>().bools["Die"]);
        Assert.Equal(4, movement.hud.vidas.Count(v => v.activeSelf));

        Program.Open(1);
        Program.Step("-");
        movement = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();
        Assert.Equal(5, movement.hud.vidas.Count(v => v.activeSelf));
    }
}
