// The start: does the engine's part for the game's scripts. Each line of standard input names the keys
// held down (such as `W Space`), optionally followed by `*N` frames; after it, one line of what the
// screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Game.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Game.Play(line);
    Console.WriteLine(Game.Screen());
}

public static class Game
{
    public static void Start()
    {
        Engine.quit = false;
        Scenes.Register();
        Engine.LoadScene(0);
    }

    /// <summary>Holds the keys a line names for its frames, then releases them.</summary>
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        KeyCode[] keys = words.Where(w => !w.StartsWith("*")).Select(Enum.Parse<KeyCode>).ToArray();
        int frames = words.Where(w => w.StartsWith("*")).Select(w => int.Parse(w.Substring(1))).FirstOrDefault(1);
        foreach (KeyCode key in keys) Engine.Press(key);
        try
        {
            for (int i = 0; i < frames && !Engine.quit; i++) Frame();
        }
        finally
        {
            foreach (KeyCode key in keys) Engine.Release(key);
        }
    }

    // The quack clip's end event calls PlayerAnims.AnimReset after a frame that set QuakNow.
    static void Frame()
    {
        Engine.Frame();
        foreach (PlayerAnims anims in Engine.objects.Select(o => o.GetComponent<PlayerAnims>()).Where(a => a != null))
            if (anims.GetComponent<Animator>().GetBool("QuakNow")) anims.AnimReset();
    }

    public static string Screen()
    {
        StringBuilder s = new StringBuilder($"{Engine.time:0.00}s scene {SceneManager.GetActiveScene().buildIndex}:");
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            if (o.name.EndsWith("Panel")) s.Append($" {o.name}" + string.Concat(o.GetComponentsInChildren<Text>().Select(t => " " + t.text)));
            if (o.name.EndsWith("HL")) s.Append($" [{o.name}]");
            if (o.CompareTag("Player"))
            {
                GameObject held = o.GetComponentInChildren<PlayerPickup>().heldObj;
                s.Append($" | player {o.transform.position} carrying {(held == null ? "nothing" : held.GetComponent<PickUp>().type.ToString())}");
            }
            if (o.GetComponent<Bridge>() is Bridge bridge) s.Append($" | bridge {bridge.cPlanks}/{bridge.planks?.Length}");
            if (o.GetComponent<Igloo>() is Igloo igloo) s.Append($" | igloo {igloo.cBlocks}/{igloo.blocks.Length}");
            if (o.CompareTag("Beaver") || o.CompareTag("Bear") || o.CompareTag("Pickup")) s.Append($" | {o.tag} {o.transform.position}");
        }
        return s.ToString();
    }
}
