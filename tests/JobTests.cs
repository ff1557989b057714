/*
 * The tests play scene1 through Program.Act against a captured console, and each one builds a
 * fresh scene in its constructor. Play returns only the text printed by the given actions, which
 * includes status lines of the form "t=… STATE | texts" and the sound lines. Positions are read
 * through GameObject.Find. Trace samples a value after each 0.02 s frame, and Steps turns the
 * samples into per-frame changes so that speeds and bounds can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The jobs, played through the example. Statics live across tests: one class, run one test at a time.
public class JobTests
{
    readonly StringWriter output = new();

    public JobTests()
    {
        (GameController.vies, GameController.currentCheckPoint) = (5, 0);
        // The console is redirected before Start so that the launch status line is captured for
        // the first test to read.
        Console.SetOut(output);
        Program.Start();
    }

    string Play(params string[] actions)
    {
        // Clearing the output first limits the result to this call. TrimEnd drops the final
        // newline, so EndsWith matches the last status line.
        output.GetStringBuilder().Clear();
        Array.ForEach(actions, Program.Act);
        return output.ToString().TrimEnd();
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    // What read gives after each frame.
    static float[] Trace(string name, int frames, Func<Transform, float> read)
    {
        var seen = new float[frames];
        for (int i = 0; i < frames; i++)
        {
            // "wait 0.02" runs exactly one frame, made by Step, because its loop runs zero times.
            Program.Act("wait 0.02");
            seen[i] = read(GameObject.Find(name).transform);
        }
        return seen;
    }

    /// <summary>
    /// With n samples this gives n - 1 differences, each the change over one frame.
    /// </summary>
    static float[] Steps(float[] seen) => seen.Zip(seen.Skip(1), (a, b) => b - a).ToArray();

    [Fact]
    public void MenuAtLaunch_PlayStartsTheGameAndItsTimer()
    {
        Assert.EndsWith("MENU", output.ToString().TrimEnd());
        // After a second on the menu the HUD still reads 0 s, so the timer counts from Play.
        Assert.EndsWith("GAME | Temps : 0 s | Vies : 5", Play("wait 1", "click Play"));
    }

    [Fact]
    public void QuitFromTheMenu_ButtonsOffScreenDoNothing() =>
        Assert.Matches("^no button Score on screen\n.* MENU\nquit$", Play("click Score", "click Quit"));

    [Fact]
    public void HudShowsLivesAndTime_MusicOnce()
    {
        var said = Play("click Play", "wait 1.5");
        Assert.EndsWith("Temps : 1 s | Vies : 5", said);
        Assert.Single(Regex.Matches(said, "sound Game: musique"));
    }

    [Fact]
    public void SolCostsALifeAndRespawnsAtTheCheckPoint()
    {
        Assert.Matches("sound Player: mort\nTouche le sol\n.*Vies : 4$", Play("click Play", "enter CheckPoint2", "touch Sol"));
        Assert.Equal(At("CheckPoint2"), At("Player"));
    }

    [Fact]
    public void CheckPointSetsTheRespawnPoint_SoundsOnThePlayersFirstEntryOnly()
    {
        // The entry with Coin2 does not involve the Player, so only the first of the Player's two
        // entries makes a sound.
        Assert.Single(Regex.Matches(Play("enter CheckPoint3 Coin2", "enter CheckPoint3", "enter CheckPoint3", "enter Coin1"), "sound CheckPoint3"));
        Assert.Equal(3, GameController.currentCheckPoint);
    }

    [Fact]
    public void EnteredCoinDisappears()
    {
        Play("enter Coin1");
        Assert.Null(GameObject.Find("Coin1"));
        Assert.NotNull(GameObject.Find("Coin2"));
    }

    [Fact]
    public void LoseAtZeroLivesOnly_MenuBringsAFreshScene()
    {
        var player = GameObject.Find("Player");
        // Starting from 5 lives, four Sol touches leave 1, and the fifth brings LOSE.
        Assert.EndsWith("GAME | Temps : 0 s | Vies : 1", Play("click Play", "enter CheckPoint3", "touch Sol", "touch Sol", "touch Sol", "touch Sol"));
        Assert.Contains("LOSE", Play("touch Sol"));
        Assert.Equal(0, GameController.currentCheckPoint);
        var said = Play("enter CheckPoint3", "click Menu");
        Assert.EndsWith("MENU", said);
        Assert.DoesNotContain("Double singleton!", said);
        Assert.Equal((5, 0), (GameController.vies, GameController.currentCheckPoint));
        Assert.NotSame(player, GameObject.Find("Player"));
    }

    [Fact]
    public void WinShowsTheHudsTime_ScoreStartsAFreshSceneFromCheckPoint0()
    {
        // One Sol touch costs a life, and waiting 2 s after Play shows 2 s on the HUD.
        Assert.EndsWith("Temps : 2 s | Vies : 4", Play("click Play", "enter CheckPoint5", "touch Sol", "wait 2"));
        Assert.EndsWith("WIN | Ton temps est de : 2 s", Play("touch Arrivee"));
        Assert.Equal(5, GameController.vies);
        Assert.EndsWith("MENU", Play("click Score"));
        Assert.Equal(At("CheckPoint0"), At("Player"));
        Play("click Play", "touch Sol");
        Assert.Equal(At("CheckPoint0"), At("Player"));
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        Play("enter CheckPoint4", "touch Sol");
        // The player respawns at CheckPoint4, (0, 1, 40), so the camera sits at an offset of (6,
        // 4.5, 0).
        Assert.Equal(new Vector3(6, 5.5f, 40), At("Camera"));
    }

    [Fact]
    public void PlatMooveGoesBetweenItsXBoundsAndCarriesWhatTouchesIt()
    {
        Play("touch PlatMoove");
        var gap = At("Player").x - At("PlatMoove").x;
        var seen = Trace("PlatMoove", 200, t => t.position.x);
        // A step of 0.06 per frame is 3 units a second. Over 200 frames, or 4 s, the 6-unit range
        // from -3 to 3 is crossed both ways.
        Assert.All(Steps(seen), step => Assert.Equal(0.06, Math.Abs(step), 3));
        Assert.Equal((3, -3), (Math.Round(seen.Max()), Math.Round(seen.Min())));
        // The gap in x between the player and the platform is unchanged after the trace, which
        // shows the platform carried the player.
        Assert.Equal(gap, At("Player").x - At("PlatMoove").x, 3);
        var left = At("Player");
        Play("leave PlatMoove", "wait 1");
        // After "leave" the platform no longer moves the player.
        Assert.Equal(left, At("Player"));
    }

    [Fact]
    public void PlatUpDownGoesBetweenItsYBounds()
    {
        var seen = Trace("PlatUpDown", 450, t => t.position.y);
        // A step of 0.02 per frame is 1 unit a second. Over 450 frames, or 9 s, the platform
        // passes between 0 and 4 more than once.
        Assert.All(Steps(seen), step => Assert.Equal(0.02, Math.Abs(step), 3));
        Assert.Equal((4, 0), (Math.Round(seen.Max()), Math.Round(seen.Min())));
    }

    [Fact]
    public void PlatFallFallsAfterThePlayersContactOnly_AndComesBack()
    {
        // The contact with Coin1 and the 2 s wait show that a touch by anything but the Player
        // leaves the platform in place. After the Player's touch it still holds at y 0 for 1.44 s.
        Play("touch PlatFall Coin1", "wait 2", "touch PlatFall", "wait 1.44");
        Assert.Equal(0, At("PlatFall").y);
        Play("wait 1");
        Assert.InRange(At("PlatFall").y, -6, -3);
        Play("wait 1.1");
        Assert.Equal(0, At("PlatFall").y);
    }

    [Fact]
    public void PenduleSwings5Sin25tAboutX()
    {
        // The x angle from [0, 360) is moved into [-180, 180) before it is compared with
        // 5·sin(25·t).
        var misses = Trace("Pendule", 20, t => (t.eulerAngles.x + 180) % 360 - 180 - 5 * MathF.Sin(25 * Time.time));
        Assert.All(misses, miss => Assert.Equal(0, miss, 3));
    }

    [Fact]
    public void TourniquetTurns80DegreesASecondAboutY()
    {
        // Turning 80° a second gives 1.6° per frame, and adding 360 before the modulo handles the
        // wrap from 359 to 0.
        Assert.All(Steps(Trace("Tourniquet", 50, t => t.eulerAngles.y)), step => Assert.Equal(1.6, (step + 360) % 360, 3));
    }

    [Fact]
    public void BouleDeNeigeDropsThreeBallsAtThePivotsOnThePlayersContact_ThenRemovesThem()
    {
        // The balls are found by the clone name that Instantiate gives, since Find returns only
        // the first match.
        float[] balls() => Engine.objects.Where(g => g.name == "BouleNeige(Clone)").Select(g => g.transform.position.x).ToArray();
        Play("touch BouleDeNeige Coin1", "wait 3.1");
        Assert.Empty(balls());
        Play("touch BouleDeNeige");
        var soon = Trace("BouleDeNeige", 155, _ => balls().Length);
        // After 155 frames, or 3.1 s, the three balls stand under the pivots at x = -2, 0 and 2.
        Assert.Equal(new[] { -2f, 0, 2 }, balls().Order());
        var later = Trace("BouleDeNeige", 400, _ => balls().Length);
        Assert.InRange(Array.IndexOf(soon, 3), 0, 150);
        // The three balls appear within 150 frames of the touch and stay for 349 to 351 frames,
        // about 7 s, and none remain after 555 frames.
        Assert.InRange(soon.Concat(later).Count(n => n == 3), 349, 351);
        Assert.Equal(0, later[^1]);
    }
}
