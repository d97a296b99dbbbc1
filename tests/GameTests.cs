// Each test loads the example's scene and steps its frame loop with the keys it holds. The tests
// share the engine's static state, so they stand in this one class, which xunit runs one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Tolerance used when comparing per-frame float motion, which picks up rounding error.
    /// </summary>
    private const double Tolerance = 1E-04;

    /// <summary>
    /// Valid only after Host.Load, because it reads the ball that Load made.
    /// </summary>
    private static Ball Script => (Ball)Host.ball.GetComponent(typeof(Ball));

    /// <summary>
    /// Holds the labels of the last frame only, because Frame clears them before OnGUI.
    /// </summary>
    private static string Shown => string.Join("\n", GUI.texts);

    private static Transform Paddle(string name) => GameObject.Find(name).transform;

    // The paddle that a ball moving so far in x runs into: the white one on the left.
    private static Transform PaddleAhead(Vector3 motion) => Paddle(motion.x < 0 ? "paddleA" : "paddleB");

    /// <summary>
    /// Keeps the z value, so a paddle moved out of reach along z stays there.
    /// </summary>
    private static void Put(Transform placed, float x, float y)
    {
        placed.position = new Vector3(x, y, placed.position.z);
    }

    // Steps one frame and gives how far the ball moved in it.
    private static Vector3 Step()
    {
        Vector3 before = Host.ball.transform.position;
        Host.Frame();
        Vector3 after = Host.ball.transform.position;
        return new Vector3(after.x - before.x, after.y - before.y, 0);
    }

    // Steps frames until the text is shown, and gives the seconds that took.
    private static float Wait(string text)
    {
        // Gives up after 1000 frames, which is 20 seconds of game time. A text first shown at
        // frame 110 returns 2.2 seconds.
        for (int frame = 1; frame <= 1000; frame++)
        {
            Host.Frame();
            if (Shown.Contains(text))
            {
                return frame * Host.FrameTime;
            }
        }
        throw new Xunit.Sdk.XunitException("never shown: " + text);
    }

    /// <summary>
    /// Captures the sound and open lines that the stub prints to the console. The finally block
    /// restores the console even when the action throws.
    /// </summary>
    private static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    // Draws new balls until the HUD names the discrimination type.
    private static void Draw(int type)
    {
        // Keeps calling NewBall and stepping a frame until the HUD shows "TYPE: " followed by the
        // script's description for that type. The test fails after 1000 draws.
        for (int draw = 1; !Shown.Contains("TYPE: " + Script.getLevelDescription(type)); draw++)
        {
            Assert.True(draw <= 1000, "never drawn: type " + type);
            Script.NewBall();
            Host.Frame();
        }
    }

    // Puts the ball into the goal at x; in the second frame it is back at the start, so that the
    // next ball put there begins to touch the goal again.
    private static void Miss(float x)
    {
        // At x 19.8 the ball overlaps the goal at 20, because 0.2 × 2 = 0.4 < 2, and y 10 lies
        // inside its 40-unit height.
        Put(Host.ball.transform, x, 10f);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// Goes from a fresh load, through the menu key, to the chosen type, then presses the final
    /// key, so the ball is in play when Play returns.
    /// </summary>
    private static void Play(int type)
    {
        Host.Load();
        Wait("PRESS <ANY KEY> TO PLAY");
        Host.Frame("x");
        Draw(type);
        Wait("PRESS A KEY");
        Host.Frame("x");
    }

    [Fact]
    public void StartShowsTheIntro()
    {
        Host.Load();
        Host.Frame();
        Assert.Equal("THE BEST ALWAYS WIN!", Shown);
        Assert.True(Script.logoObject.active);
        Assert.False(Screen.showCursor);
    }

    [Fact]
    public void MenuLeadsIntoPlay()
    {
        Host.Load();
        Assert.InRange(Wait("PRESS <ANY KEY> TO PLAY"), 2f, 2.5f);
        Host.Frame("x");
        Assert.Contains("DISCRIMINATION PONG", Shown);
        Assert.False(Script.logoObject.active);
        // After the menu key the ball stays still until the second prompt has been answered.
        Assert.Equal(0f, Step().x);
        Assert.InRange(Wait("PRESS A KEY"), 2f, 3f);
        Host.Frame("x");
        Assert.NotEqual(0f, Step().x);
    }

    [Fact]
    public void EscapeReturnsToTheIntroAndQuitsFromThere()
    {
        Play(0);
        Host.Frame("escape");
        Assert.Equal("THE BEST ALWAYS WIN!", Shown);
        Assert.True(Script.logoObject.active);
        Assert.False(Application.isQuitting);
        // The second Escape, pressed at the intro, produces the open line and the quit flag.
        Assert.Contains("open: http://pong.example/?action=quit", Printed(() => Host.Frame("escape")));
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void KeysMoveThePaddlesWithinTheField()
    {
        Play(0);
        Transform white = Paddle("paddleA");
        Transform black = Paddle("paddleB");
        Put(white, -17f, 0);
        Put(black, 17f, 0);
        // One frame of a held key moves a paddle 0.5 units. Here "w" moves the right paddle up and
        // "down" moves the left paddle down.
        Host.Frame("w", "down");
        Assert.Equal(0.5f, black.position.y);
        Assert.Equal(-0.5f, white.position.y);
        Put(white, -17f, 16.5f);
        Put(black, 17f, 16.5f);
        // From 16.5, a step up stops at 16.75 rather than 17, and the bottom limit is the same at
        // -16.75.
        Host.Frame("w", "up");
        Assert.Equal(16.75f, white.position.y);
        Assert.Equal(16.75f, black.position.y);
        Host.Frame("s", "down");
        Assert.Equal(16.25f, white.position.y);
        Assert.Equal(16.25f, black.position.y);
        Put(white, -17f, -16.5f);
        Put(black, 17f, -16.5f);
        Host.Frame("s", "down");
        Assert.Equal(-16.75f, white.position.y);
        Assert.Equal(-16.75f, black.position.y);
    }

    [Fact]
    public void BallBouncesOffWallsAndPaddles()
    {
        Play(0);
        Vector3 motion = Step();
        // At y 17.2 the ball overlaps the wall at 18, because 0.8 × 2 = 1.6 < 2.
        Put(Host.ball.transform, 0, 17.2f * Math.Sign(motion.y));
        string printed = Printed(() => Host.Frame());
        Vector3 bounced = Step();
        Assert.Contains("sound: soundWall", printed);
        Assert.Equal(-motion.y, bounced.y, Tolerance);
        Assert.Equal(motion.x, bounced.x, Tolerance);
        // A hit in the middle of the paddle turns the ball and keeps the angle it had after the wall.
        Put(Host.ball.transform, 15.85f * Math.Sign(motion.x), PaddleAhead(motion).position.y);
        printed = Printed(() => Host.Frame());
        bounced = Step();
        // The newline stops "soundPad" from also matching "soundPadBlack".
        Assert.Contains(motion.x < 0 ? "sound: soundPad\n" : "sound: soundPadBlack", printed);
        Assert.Equal(-motion.x, bounced.x, Tolerance);
        Assert.Equal(-motion.y, bounced.y, Tolerance);
    }

    [Fact]
    public void MissedBallsScoreUntilNineWinsAndTheScoreGoesToTheHistory()
    {
        Play(0);
        Miss(19.8f);
        // The second and third labels are the left and right scores. One miss at +19.8 gives "0"
        // and "1".
        Assert.Equal(new[] { "0", "1" }, GUI.texts.Skip(1).Take(2));
        Assert.Contains("NEXT DISCRIMINATION TYPE:", Shown);
        Miss(-19.8f);
        Assert.Equal(new[] { "1", "1" }, GUI.texts.Skip(1).Take(2));
        for (int point = 2; point <= 9; point++)
        {
            Miss(19.8f);
        }
        Assert.Equal(new[] { "1", "9" }, GUI.texts.Skip(1).Take(2));
        Assert.Contains("RIGHT  PLAYER HAS WON.", Shown);
        Wait("PRESS A KEY");
        Host.Frame("x");
        Wait("PRESS <ANY KEY> TO PLAY");
        Host.Frame("x");
        // After the game the first label is the finished score, "1:9" followed by a newline.
        Assert.Equal(new[] { "1:9\n", "0", "0" }, GUI.texts.Take(3));
    }

    [Fact]
    public void DiscriminationTypesHandicapTheBlackPaddle()
    {
        Play(2);
        Transform black = Paddle("paddleB");
        // With type 2 the right paddle sits at z 5. Its overlap along z gives 10, which is not
        // below 2, so the ball passes through without the pad sound.
        Assert.Equal(5f, black.position.z);
        Put(Host.ball.transform, 17f, black.position.y);
        Assert.DoesNotContain("soundPadBlack", Printed(() => Host.Frame()));
        Draw(5);
        float y = black.position.y;
        Host.Frame("w");
        // With type 5 a frame of "w" moves the right paddle 0.15 units instead of 0.5.
        Assert.Equal(0.15f, black.position.y - y, Tolerance);
        Draw(1);
        Assert.Equal(1.5f, black.localScale.y);
        Draw(9);
        y = black.position.y;
        Host.Frame("g");
        Assert.Equal(-0.5f, black.position.y - y, Tolerance);
    }

    [Fact]
    public void OffCentreHitsSteepenTheBallOnBothPaddles()
    {
        Play(0);
        Vector3 motion = Step();
        foreach (float offset in new[] { 1.5f, -1.5f })
        {
            Put(Host.ball.transform, 15.85f * Math.Sign(motion.x), PaddleAhead(motion).position.y + offset);
            Host.Frame();
            Vector3 bounced = Step();
            Assert.Equal(-motion.x, bounced.x, Tolerance);
            // Each hit 1.5 units off the paddle's centre, above or below, adds 0.2 to the ball's
            // vertical speed per frame and reverses its horizontal motion.
            Assert.Equal(Math.Abs(motion.y) + 0.2f, Math.Abs(bounced.y), Tolerance);
            motion = bounced;
        }
    }

    [Fact]
    public void BallSlowsNearTheEndsAndStartsAgainWhenItLeavesTheField()
    {
        Play(0);
        Vector3 motion = Step();
        Put(Host.ball.transform, -16.6f, 10f);
        // Near the left end the ball covers a tenth of its normal x motion in a frame. Near the
        // right end it covers seven tenths.
        Assert.Equal(motion.x * 0.1f, Step().x, Tolerance);
        Put(Host.ball.transform, 16.6f, 10f);
        Assert.Equal(motion.x * 0.7f, Step().x, Tolerance);
        // At x 30 the ball overlaps nothing, since the goal at 20 reaches only to 20.5. Its return
        // to 0, 0 therefore comes from the script itself, not from a trigger.
        Put(Host.ball.transform, 30f, 0);
        Host.Frame();
        Assert.Equal(0f, Host.ball.transform.position.x);
        Assert.Equal(0f, Host.ball.transform.position.y);
    }
}
