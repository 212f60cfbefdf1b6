// The engine's host part, done in the place of its editor, scenes and player: makes the prefab
// assets, registers the resources and the scene builders "Title" and "Game", then plays the game
// from typed commands. Art and sound are blank named placeholders.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static readonly string[] Counters = { "credit", "score", "HP", "kouka", "kyodai", "bakuha" };

    /// <summary>
    /// Makes the prefabs and registers the resources and the scenes.
    /// </summary>
    public static void Setup()
    {
        Sprite[] digits = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();

        GameObject se = Host.Prefab("SE");
        se.AddComponent<AudioSource>();
        se.AddComponent<DeleteBlockSE>().clips = new AudioClip("DeleteBlock");
        se.AddComponent<EffectMaster>().DESTROYTIME = 1;
        Host.Resource("SE", se);
        Host.Resource("BlockFlash", Effect("BlockFlash", 0.5f));

        GameObject[] items =
        {
            Item<ItemKouka>("ItemKouka"), Item<ItemKyodai>("ItemKyodai"), Item<ItemBakuha>("ItemBakuha"),
            Item<ItemCredit>("ItemCredit"), Item<ItemHP>("ItemHP")
        };
        GameObject heart = Host.Prefab("Heart");
        heart.AddComponent<SpriteRenderer>().sprite = new Sprite("Damaged");
        GameObject block = Block<Block>("Block", 1, 10, heart, items[4], items[2]);
        GameObject hardBlock = Block<Block>("HardBlock", 3, 30, heart, items[4], items[2]);
        GameObject enemy = Block<Enemy>("Enemy", 1, 50, heart, items[4], items[2]);
        Body(enemy, 0);
        enemy.AddComponent<Animator>();

        GameObject bom = Collider(Host.Prefab("Bom"), "Bom", 0.3f, 0.3f, true);
        bom.AddComponent<Bom>().objBom = bom;
        Body(bom, 1);

        GameObject ball = Collider(Host.Prefab("Ball"), "Ball", 1, 1, false);
        ball.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Ball ballScript = ball.AddComponent<Ball>();
        ballScript.objBlast = Effect("Blast", 0.5f);
        ballScript.objBom = bom;
        ballScript.SE = Clips("BallSE", 8);
        ballScript.objItem = items;
        Body(ball, 1);
        ball.AddComponent<AudioSource>();

        GameObject shot = Collider(Host.Prefab("Shot"), "Shot", 0.2f, 0.2f, false);
        shot.AddComponent<Shot>().SE = Clips("ShotSE", 5);
        shot.AddComponent<AudioSource>();
        Body(shot, 0).mass = 20;
        GameObject shotEffect = Host.Prefab("ShotEffect");
        Body(shotEffect, 0);

        GameObject clear = Host.Prefab("Clear");
        clear.AddComponent<GameClear>();
        Body(clear, 0);
        GameObject gameOver = Collider(Host.Prefab("GameOver"), "Untagged", 4, 1, true);
        gameOver.AddComponent<GameOver>();
        Body(gameOver, 1);
        GameObject end = Host.Prefab("End");

        Host.Scene("Title", () => new GameObject("Title").AddComponent<Main>());
        Host.Scene("Game", () =>
        {
            Game game = new GameObject("ObjSystem").AddComponent<Game>();
            game.objBlock = new[] { null, block, hardBlock, enemy };
            game.objCredit = Counter("credit", digits);
            game.objScore = Counter("score", digits);
            game.objHP = Counter("HP", digits);
            game.objKouka = Counter("kouka", digits);
            game.objKyodai = Counter("kyodai", digits);
            game.objBakuha = Counter("bakuha", digits);
            game.objGameOver = gameOver;
            game.objClear = clear;
            game.objEnd = end;

            GameObject player = Collider(new GameObject("Player"), "Player", 0.8f, 0.9f, false);
            player.transform.position = new Vector3(0, -3.5f, 0);
            Player playerScript = player.AddComponent<Player>();
            playerScript.MySpeed = 1000;
            playerScript.shotPrefab = shot;
            playerScript.shotEffect = shotEffect;
            playerScript.objBall = ball;
            playerScript.SE = Clips("PlayerSE", 2);
            Body(player, 0).drag = 5;
            player.AddComponent<Animator>();
            player.AddComponent<AudioSource>();

            Wall("Bound", -6.7f, 0, 1, 12);
            Wall("Bound", 4.3f, 0, 1, 12);
            Wall("Bound", -1.2f, 5, 12, 1);
            Wall("Out", -1.2f, -4.5f, 12, 0.5f);
            Wall("Bound", -1.2f, -6, 12, 1);
        });
    }

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Setup();
        SceneManager.LoadScene("Title");
        Host.Step();
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float.TryParse(words.ElementAtOrDefault(1), out float seconds);
            switch (words.FirstOrDefault())
            {
                case "start":
                    (GameObject.FindObjectOfType(typeof(Main)) as Main)?.GameStart();
                    Host.Step();
                    break;
                case "exit":
                    (GameObject.FindObjectOfType(typeof(Main)) as Main)?.Eixt();
                    break;
                case "left":
                case "right":
                    Host.Axis("Key_RightLeft", words[0] == "left" ? -1 : 1);
                    Wait(seconds);
                    Host.Axis("Key_RightLeft", 0);
                    break;
                case "fore":
                case "back":
                case "serve":
                    Host.Press(char.ToUpper(words[0][0]) + words[0].Substring(1));
                    Host.Step();
                    break;
                case "esc":
                    Host.Key(KeyCode.Escape);
                    Host.Step();
                    break;
                case "wait":
                    Wait(seconds);
                    break;
                default:
                    Console.WriteLine("commands: start, exit, left S, right S, fore, back, serve, esc, wait S");
                    continue;
            }
            Console.WriteLine(State());
        }
    }

    static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Host.Step();
        }
    }

    /// <summary>
    /// The scene's name and, in "Game", the counters as their digits show them, the blocks left and
    /// where each ball is.
    /// </summary>
    static string State()
    {
        string state = SceneManager.GetActiveScene().name;
        if (state != "Game")
        {
            return state;
        }
        foreach (string counter in Counters)
        {
            state += " " + counter + " ";
            for (int d = 6; d >= 1; d--)
            {
                SpriteRenderer digit = GameObject.Find(counter + d).GetComponent<SpriteRenderer>();
                state += digit.enabled && digit.sprite != null ? digit.sprite.name : "";
            }
        }
        state += " blocks " + GameObject.FindGameObjectsWithTag("Block").Length;
        foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Ball"))
        {
            state += $" ball ({ball.transform.position.x:0.0}, {ball.transform.position.y:0.0})";
        }
        return state;
    }

    /// <summary>
    /// A HUD counter: SendNum with SuujiUI digits 1 to 6 as its children.
    /// </summary>
    static GameObject Counter(string name, Sprite[] digits)
    {
        GameObject counter = new GameObject(name);
        counter.AddComponent<SendNum>();
        for (int d = 1; d <= 6; d++)
        {
            GameObject child = new GameObject(name + d);
            child.AddComponent<SpriteRenderer>();
            SuujiUI digit = child.AddComponent<SuujiUI>();
            digit.digit = d;
            digit.spNo = digits;
            child.transform.parent = counter.transform;
        }
        return counter;
    }

    static GameObject Block<T>(string name, int hp, int point, GameObject heart, GameObject bonusLife, GameObject bonusBomb) where T : Block, new()
    {
        GameObject go = Collider(Host.Prefab(name), "Block", 0.9f, 0.4f, false);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        T block = go.AddComponent<T>();
        block.HP = hp;
        block.Point = point;
        block.Heart = heart;
        block.bonusLife = bonusLife;
        block.bonusBomb = bonusBomb;
        return go;
    }

    static GameObject Item<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject go = Collider(Host.Prefab(name), "Item", 0.4f, 0.4f, true);
        go.AddComponent<T>();
        Body(go, 1);
        return go;
    }

    static GameObject Effect(string name, float seconds)
    {
        GameObject go = Host.Prefab(name);
        go.AddComponent<EffectMaster>().DESTROYTIME = seconds;
        return go;
    }

    static void Wall(string tag, float x, float y, float width, float height)
    {
        Collider(new GameObject(tag), tag, width, height, false).transform.position = new Vector3(x, y, 0);
    }

    static GameObject Collider(GameObject go, string tag, float width, float height, bool isTrigger)
    {
        go.tag = tag;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return go;
    }

    static Rigidbody2D Body(GameObject go, float gravityScale)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    static AudioClip[] Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip(name + i)).ToArray();
    }
}
