// The host's part: builds the menu and Level1 as the editor would set them up, and plays them from
// commands typed one a line (see README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Load();
        // ReadLine gives null at the end of input, which ends the loop; each line read is one
        // command for Run.
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    // Loads the menu and runs its first frame.
    public static void Load()
    {
        // Both levels must be in the table before any LoadLevel, which clears the scene first and
        // then looks the name up, so an unknown name throws on an already emptied scene.
        Application.levels["Menu"] = Menu;
        Application.levels["Scenes/Levels/Level1"] = Level1;
        Application.LoadLevel("Menu");
        // This frame marks the menu's components as started and calls their Start.
        Engine.Frame();
    }

    static void Menu()
    {
        var start = new GameObject("Start");
        start.AddComponent<Button>();
        start.AddComponent<StartButtonEvents>();
    }

    static GameObject Make(string name, string tag, float x, float y, float z = 0) =>
        new GameObject(name) { tag = tag, transform = { position = new Vector3(x, y, z) } };

    static GameObject Character(string name, float x)
    {
        var character = Make(name, "Player", x, 0);
        character.AddComponent<Rigidbody2D>();
        character.AddComponent<Animator>();
        character.AddComponent<Collider2D>();
        return character;
    }

    static void Level1()
    {
        var flecha = Character("Flecha", 0);
        // Replaces the Player tag before the template is ever copied, since Instantiate gives each
        // clone the original's tag.
        flecha.tag = "Flecha";
        flecha.AddComponent<ControlDeBala>();
        // Out of the scene, the arrow is only a template: Find and the frame loop no longer reach
        // it, so it gets no Start or Update, yet Instantiate still copies its components.
        Engine.scene.Remove(flecha);

        var archer = Character("Archer", 0);
        // The archer is the only character set playing here, so it is the one controlled at the
        // start.
        archer.AddComponent<PlayerMovement>().isPlaying = true;
        var bowman = archer.AddComponent<Bowman>();
        bowman.flecha = flecha;
        bowman.spawner = Make("Spawner", "Untagged", 1, 0);

        var locksmith = Character("Locksmith", 3);
        locksmith.AddComponent<PlayerMovement>();
        locksmith.AddComponent<Locksmith>();

        var camera = Make("Main Camera", "MainCamera", 0, 1, -10);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<ChangePlayer>();
        follow.characterToFollow = archer;
        follow.flecha = bowman.spawner.transform;
        follow.flechaprefaps = flecha;

        var cuerda = Make("Cuerda", "Untagged", 6, 4);
        cuerda.AddComponent<Collider2D>();
        // With this entry, SetBool("cayendo", true) makes the animator's state Candelabro_fall,
        // which GetCurrentAnimatorStateInfo then reports.
        cuerda.AddComponent<Animator>().controller["cayendo"] = "Candelabro_fall";
        cuerda.AddComponent<CuerdaController>().rompe = new AudioClip { name = "rompe" };

        Make("Box", "BigFuckingBox", 6, 2);
        Make("Door", "FuckingLockedDoor", 9, 0);
        var stairs = Make("Stairs", "Stairs", 12, 0);
        stairs.AddComponent<Collider2D>();
        stairs.AddComponent<Stairs>();
        Make("Floor", "Floor", 0, -1);
    }

    // Applies one command, then runs a frame (wait runs frames for its time, show runs none).
    public static void Run(string line)
    {
        // RemoveEmptyEntries drops the empty words that repeated spaces would give; an empty line
        // has no word[0], so it throws and is caught below.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word[0])
            {
                // A pressed key lasts one frame: the frame run below sees it, then clears
                // Input.pressed.
                case "press": Input.pressed.Add(word[1]); break;
                case "hold": Input.axes[word[1]] = float.Parse(word[2]); break;
                case "click":
                    var clicked = GameObject.Find(word[1]);
                    // The button's listeners run first, then OnMouseDown goes to every component
                    // of the object; a name not in the scene gives null and throws.
                    clicked.GetComponent<Button>()?.onClick.Invoke();
                    clicked.SendMessage("OnMouseDown");
                    break;
                case "hit": Both(word, "OnCollisionEnter2D", other => new Collision2D { gameObject = other }); break;
                case "enter": Both(word, "OnTriggerEnter2D", other => other.GetComponent<Collider2D>()); break;
                case "exit": Both(word, "OnTriggerExit2D", other => other.GetComponent<Collider2D>()); break;
                case "wait":
                    // Runs round(seconds / 0.02) frames and returns before the single frame below:
                    // wait 0.5 runs 25 frames, wait 0.04 runs 2, wait 0 runs none.
                    for (var frames = Math.Round(float.Parse(word[1]) / Time.deltaTime); frames > 0; frames--) Engine.Frame();
                    return;
                case "show": Show(); return;
                default: throw new ArgumentException("unknown command " + word[0]);
            }
            Engine.Frame();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    static void Both(string[] word, string message, Func<GameObject, object> contact)
    {
        // Each object gets the message with the other as its argument, so both sides of one
        // contact hear of it.
        GameObject a = GameObject.Find(word[1]), b = GameObject.Find(word[2]);
        a.SendMessage(message, contact(b));
        b.SendMessage(message, contact(a));
    }

    // The renderer's stand-in: the scene as text.
    static void Show()
    {
        Console.WriteLine($"time {Time.time:F2} size {Camera.main?.orthographicSize:F2}");
        foreach (var g in Engine.scene)
        {
            var body = g.GetComponent<Rigidbody2D>();
            var anim = g.GetComponent<Animator>();
            Console.WriteLine($"{g.name} [{g.tag}] {g.transform.position}"
                + (body == null ? "" : $" velocity {body.velocity} gravity {body.gravityScale}")
                + (anim == null ? "" : string.Concat(anim.parameters.Select(p => $" {p.Key}={p.Value}"))));
        }
    }
}
