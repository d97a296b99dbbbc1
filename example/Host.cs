// The host's part of Unity for Discrimination Pong, in a terminal: it builds the objects that the
// scripts look up or that Unity's inspector assigns, and runs the frame loop, 50 frames a second,
// with the keys read from the terminal as the keys held.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// One frame lasts 0.02 seconds, which is 50 frames a second. Frame sets the clock to the frame
    /// count times this value, so after 50 frames realtimeSinceStartup is 1.0. Main also uses it to
    /// decide how long to sleep.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static GameObject ball;
    private static int frames;
    /// <summary>
    /// Holds the collider objects that overlapped the ball at the last check. An object is added
    /// only when a contact begins, so OnTriggerEnter fires once per contact, not once per frame of
    /// overlap.
    /// </summary>
    private static readonly HashSet<GameObject> touching = new HashSet<GameObject>();

    /// <summary>
    /// Resets every static value of the engine and the host before it rebuilds the scene, so Load
    /// can run again in the same process, as each test does.
    /// </summary>
    public static void Load()
    {
        GameObject.scene.Clear();
        touching.Clear();
        frames = 0;
        Time.realtimeSinceStartup = 0;
        Input.held.Clear();
        GUI.texts.Clear();
        Screen.showCursor = true;
        Application.isQuitting = false;

        // Each placed object gets a collider. Its position is its centre and its scale is its full
        // size. The walls lie at y ±18 and the goals at x ±20, and each spans the 40-unit field.
        GameObject paddleA = Place("paddleA", -17f, 0, 1f, 3f);
        paddleA.AddComponent<PaddleB>();
        paddleA.AddComponent<MeshRenderer>();
        GameObject paddleB = Place("paddleB", 17f, 0, 1f, 3f);
        paddleB.AddComponent<PaddleA>();
        paddleB.AddComponent<MeshRenderer>();
        Place("wall", 0, -18f, 40f, 1f);
        Place("wall", 0, 18f, 40f, 1f);
        Place("dieWhite", -20f, 0, 1f, 40f);
        Place("dieBlack", 20f, 0, 1f, 40f);
        foreach (string sound in new[] { "soundClick", "soundPad", "soundPadBlack", "soundWall", "soundDieBlack", "soundDieWhite", "soundWonWhite", "soundWonBlack" })
        {
            new GameObject(sound).AddComponent<AudioSource>();
        }
        ball = Place("ball", 0, 0, 1f, 1f);
        ball.AddComponent<MeshRenderer>();
        Ball script = ball.AddComponent<Ball>();
        script.logoObject = new GameObject("logo");
        // Gives each public field of Ball that holds a Texture2D or a GUIStyle a new blank value,
        // in place of what Unity's inspector would assign.
        foreach (FieldInfo field in typeof(Ball).GetFields())
        {
            if (field.FieldType == typeof(Texture2D))
            {
                field.SetValue(script, new Texture2D(128, 128));
            }
            if (field.FieldType == typeof(GUIStyle))
            {
                field.SetValue(script, new GUIStyle());
            }
        }
        // Start is called only after every object exists, on each script in the order the objects
        // were made.
        Call(GameObject.scene, "Start");
    }

    /// <summary>
    /// Each frame runs in this order: clock, keys, FixedUpdate, trigger checks, Update, then OnGUI.
    /// Keys not passed in count as released for the frame.
    /// </summary>
    public static void Frame(params string[] keys)
    {
        frames++;
        Time.realtimeSinceStartup = frames * FrameTime;
        Input.held.Clear();
        Input.held.UnionWith(keys);
        Call(GameObject.scene, "FixedUpdate");
        // The loop walks a copy of the scene, so objects that scripts add during the calls don't
        // change this loop.
        foreach (GameObject other in GameObject.scene.ToArray())
        {
            Component collider = other.GetComponent(typeof(Collider));
            // Objects with no collider, such as the sound objects and the logo, are never checked.
            // The ball is not checked against itself.
            if (other == ball || collider == null)
            {
                continue;
            }
            if (!Overlap(ball.transform, other.transform))
            {
                // Removing the object here lets the next overlap count as a new contact.
                touching.Remove(other);
            }
            else if (touching.Add(other))
            {
                Call(new[] { ball }, "OnTriggerEnter", collider);
                Call(new[] { other }, "OnTriggerEnter", ball.GetComponent(typeof(Collider)));
            }
        }
        Call(GameObject.scene, "Update");
        // Clearing the list first means GUI.texts holds only the labels drawn in this frame.
        GUI.texts.Clear();
        Call(GameObject.scene, "OnGUI");
    }

    private static GameObject Place(string name, float x, float y, float width, float height)
    {
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, 0);
        placed.transform.localScale = new Vector3(width, height, 1f);
        placed.AddComponent<Collider>();
        return placed;
    }

    /// <summary>
    /// Treats each transform as a box centred on its position with the size of its localScale. Two
    /// boxes overlap when, on all three axes, twice the distance between centres is less than the
    /// sum of the sizes. For example, x 16.1 against 17 with widths 1 and 1 gives 1.8 &lt; 2, so
    /// they overlap. A paddle moved to z 5 against a ball at z 0 gives 10, so they never touch.
    /// Boxes whose edges only meet do not count.
    /// </summary>
    private static bool Overlap(Transform a, Transform b)
    {
        return Math.Abs(a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
            && Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y
            && Math.Abs(a.position.z - b.position.z) * 2 < a.localScale.z + b.localScale.z;
    }

    // Calls the method of that name, where a script has it, on every script of the objects.
    private static void Call(IEnumerable<GameObject> objects, string method, params object[] arguments)
    {
        foreach (GameObject target in objects.ToArray())
        {
            foreach (Component script in target.GetComponents(typeof(MonoBehaviour)))
            {
                // GetMethod finds only public methods, and scripts without the method are skipped.
                // DoNotWrapExceptions makes an exception thrown by a script arrive as itself
                // rather than wrapped in a TargetInvocationException.
                script.GetType().GetMethod(method)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    /// <summary>
    /// Turns a pressed key into the lowercase names that Input.held holds. The arrows and Escape
    /// have fixed names, so "escape" matches GetKey(KeyCode.Escape), which lowercases the enum
    /// name. A letter comes from its character, and any other key comes from its lowercased
    /// ConsoleKey name, such as "spacebar".
    /// </summary>
    private static string KeyName(ConsoleKeyInfo key)
    {
        switch (key.Key)
        {
            case ConsoleKey.UpArrow:
                return "up";
            case ConsoleKey.DownArrow:
                return "down";
            case ConsoleKey.Escape:
                return "escape";
        }
        return char.IsLetter(key.KeyChar) ? char.ToLowerInvariant(key.KeyChar).ToString() : key.Key.ToString().ToLowerInvariant();
    }

    public static void Main()
    {
        Load();
        Transform white = GameObject.Find("paddleA").transform;
        Transform black = GameObject.Find("paddleB").transform;
        string shown = string.Empty;
        Stopwatch clock = Stopwatch.StartNew();
        while (!Application.isQuitting)
        {
            List<string> keys = new List<string>();
            // Collects every press made since the last frame. A terminal reports presses, not
            // holds, so each key counts as held for a single frame.
            while (Console.KeyAvailable)
            {
                keys.Add(KeyName(Console.ReadKey(true)));
            }
            // Returns to the start of the line and erases the status line. Sound lines and texts
            // printed during the frame then begin on a clean line.
            Console.Write("\r\x1b[K");
            Frame(keys.ToArray());
            string texts = string.Join(" | ", GUI.texts.Where(text => text != string.Empty).Select(text => text.Replace("\n", " / ")));
            // Texts are printed only when they change, so a label that stays on screen is not
            // printed every frame.
            if (texts != string.Empty && texts != shown)
            {
                Console.WriteLine(texts);
                shown = texts;
            }
            Console.Write("ball {0,6:F2} {1,6:F2}   paddleA y {2,6:F2}   paddleB y {3,6:F2}", ball.transform.position.x, ball.transform.position.y,
                white.position.y, black.position.y);
            // Sleeps until the stopwatch reaches the frame count times 20 ms. If frame 10 ends at
            // 195 ms, it sleeps 5 ms. When the loop is behind, it sleeps 0 and skips no frames.
            Thread.Sleep(Math.Max(0, (int)(frames * FrameTime * 1000 - clock.ElapsedMilliseconds)));
        }
        Console.WriteLine();
    }
}
