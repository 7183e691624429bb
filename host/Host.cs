// The start: runs the game through the stand-in engine, one frame at a time, from commands typed on
// standard input. Options: --account NAME, --data DIR, --seed N.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    static Scenes scenes;
    static TextWriter output;

    public static void Main(string[] args) { Run(args, Console.In, Console.Out); }

    public static void Run(string[] args, TextReader input, TextWriter writer)
    {
        string account = null, data = null;
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2) {
            switch (args[i]) {
                case "--account": account = args[i + 1]; break;
                case "--data": data = Directory.CreateDirectory(args[i + 1]).FullName; break;
                case "--seed": seed = int.Parse(args[i + 1]); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        output = writer;
        Engine.Reset(writer, data, seed);
        PlayGamesPlatform.Account = account;
        scenes = new Scenes();
        Engine.AddScene("logo", scenes.BuildLogo);
        Engine.AddScene("game_01", scenes.BuildGame);
        Engine.LoadFirstScene("logo");

        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            Execute(line.Trim());
        if (!Engine.QuitRequested)
            Application.Quit();
        Engine.Shutdown();
    }

    static void Execute(string line)
    {
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0]) {
            case "": break;
            case "frames":
                for (int i = int.Parse(argument); i > 0 && !Engine.QuitRequested; i--)
                    Engine.Frame();
                break;
            case "tap": Engine.Press(KeyCode.Space); Engine.Frame(); break;
            case "escape": Engine.Press(KeyCode.Escape); Engine.Frame(); break;
            case "hit": Hit(); break;
            case "pass": Pass(); break;
            case "type":
                InputField field = Find(Engine.Roots, o => o.GetComponent<InputField>() != null)?.GetComponent<InputField>();
                if (field == null)
                    output.WriteLine("no input field is open");
                else
                    field.text = argument;
                break;
            case "click":
                var button = scenes.buttons.FirstOrDefault(b => b.name == argument && b.button.activeInHierarchy);
                if (button.press == null)
                    output.WriteLine("no active button " + argument);
                else
                    button.press();
                break;
            case "show":
                GameObject top = argument == "" ? null : Find(Engine.Roots, o => o.name == argument);
                if (argument != "" && top == null)
                    output.WriteLine("no active object " + argument);
                else foreach (GameObject gameObject in top == null ? Engine.Roots.ToArray() : new[] { top })
                    Show(gameObject, 0);
                break;
            case "quit": Application.Quit(); break;
            default: output.WriteLine("unknown command " + line); break;
        }
    }

    static IEnumerable<GameObject> Pairs()
    {
        if (scenes.obstacles == null || scenes.obstacles.GetComponent<Obstacle>() == null)
            yield break;
        for (int i = 0; i < scenes.obstacles.transform.childCount; i++)
            yield return scenes.obstacles.transform.GetChild(i).gameObject;
    }

    static float X(GameObject pair) => scenes.obstacles.transform.localPosition.x + pair.transform.localPosition.x;

    /// <summary>The bird touches the piece of the pair nearest to it.</summary>
    static void Hit()
    {
        GameObject pair = Pairs().OrderBy(p => Math.Abs(X(p) - scenes.bird.transform.localPosition.x)).FirstOrDefault();
        if (pair == null) {
            output.WriteLine("nothing to hit");
            return;
        }
        float y = scenes.bird.transform.localPosition.y;
        GameObject piece = Math.Abs(pair.transform.GetChild(0).localPosition.y - y) <= Math.Abs(pair.transform.GetChild(1).localPosition.y - y)
            ? pair.transform.GetChild(0).gameObject : pair.transform.GetChild(1).gameObject;
        Engine.Contact(scenes.bird, "OnCollisionEnter2D", new Collision2D(piece));
        Engine.Frame();
    }

    /// <summary>The bird enters the score trigger of the next pair ahead of it.</summary>
    static void Pass()
    {
        GameObject pair = Pairs()
            .Where(p => X(p) + p.transform.GetChild(2).gameObject.GetComponent<BoxCollider2D>().offset.x >= scenes.bird.transform.localPosition.x)
            .OrderBy(X).FirstOrDefault();
        if (pair == null) {
            output.WriteLine("no pair ahead");
            return;
        }
        Engine.Contact(pair.transform.GetChild(2).gameObject, "OnTriggerEnter2D", scenes.bird.GetComponent<Collider2D>());
        Engine.Frame();
    }

    /// <summary>The first active object, depth first, that matches.</summary>
    public static GameObject Find(IEnumerable<GameObject> objects, Func<GameObject, bool> match)
    {
        foreach (GameObject gameObject in objects) {
            if (!gameObject.activeSelf)
                continue;
            if (match(gameObject))
                return gameObject;
            GameObject found = Find(Children(gameObject), match);
            if (found != null)
                return found;
        }
        return null;
    }

    static IEnumerable<GameObject> Children(GameObject gameObject)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
            yield return gameObject.transform.GetChild(i).gameObject;
    }

    static string N(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);

    static string Hex(Color c) => string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));

    static int Byte(float value) => (int)Math.Round(Math.Clamp(value, 0f, 1f) * 255);

    /// <summary>Prints an active object and its active children: position and the state that shows.</summary>
    static void Show(GameObject gameObject, int depth)
    {
        if (!gameObject.activeSelf)
            return;
        Transform transform = gameObject.transform;
        StringBuilder line = new StringBuilder();
        line.Append(' ', depth * 2).AppendFormat("{0} ({1}, {2})", gameObject.name, N(transform.localPosition.x), N(transform.localPosition.y));
        if (transform.localScale.x != 1f || transform.localScale.y != 1f)
            line.AppendFormat(" scale=({0}, {1})", N(transform.localScale.x), N(transform.localScale.y));
        if (transform.localRotation.eulerAngles.z != 0f)
            line.AppendFormat(" rotation={0}", N(transform.localRotation.eulerAngles.z));
        if (gameObject.GetComponent<Text>() is Text text)
            line.AppendFormat(" text=\"{0}\" color={1}", text.text, Hex(text.color));
        if (gameObject.GetComponent<Image>() is Image image)
            line.AppendFormat(" alpha={0}", N(image.color.a));
        if (gameObject.GetComponent<GUITexture>() is GUITexture texture)
            line.AppendFormat(" alpha={0}", N(texture.color.a));
        if (gameObject.GetComponent<InputField>() is InputField field)
            line.AppendFormat(" input=\"{0}\"", field.text);
        if (gameObject.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            line.AppendFormat(" sprite={0}", sprite.sprite?.name);
        if (gameObject.GetComponent<AudioSource>() is AudioSource audio)
            line.AppendFormat(" clip={0} volume={1}{2}", audio.clip?.name, N(audio.volume), audio.isPlaying ? " playing" : "");
        if (gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            line.AppendFormat(" velocity=({0}, {1})", N(body.velocity.x), N(body.velocity.y));
        if (gameObject.GetComponent<ParticleSystem>() is ParticleSystem particles)
            line.AppendFormat(" particles={0}", particles.particleCount);
        if (gameObject.GetComponent<Camera>() is Camera camera)
            line.AppendFormat(" background={0}", Hex(camera.backgroundColor));
        output.WriteLine(line);
        foreach (GameObject child in Children(gameObject))
            Show(child, depth + 1);
    }
}
