/*
 * Tests the game by loading its scenes through the static Host, stepping frames by hand and
 * checking counters, tags and object lifetimes. xUnit builds a new GameTests for each test, so the
 * constructor runs each time: it clears the quit flag and both horizontal axes, loads the Game
 * scene, steps twice, then looks up the Game on ObjSystem and the Player. Helpers spawn prefabs,
 * turn seconds into frame steps, and place a ball with a chosen velocity. Tests drive input with
 * Host.Press, Host.Axis and Host.Key before asserting.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Random = UnityEngine.Random;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's tests, through the scenes the example builds.
/// </summary>
public class GameTests
{
    readonly Game game;
    readonly Player player;

    public GameTests()
    {
        Program.Setup();
        // Host is static, so a quit set by an earlier test would carry over without this reset.
        Host.Quit = false;
        // Both axes are cleared because one test leaves them at 1 and -1, and the player would
        // otherwise drift.
        Host.Axis("Key_RightLeft", 0);
        Host.Axis("JoyPad_RightLeft", 0);
        SceneManager.LoadScene("Game");
        Host.Step();
        Host.Step();
        game = GameObject.Find("ObjSystem").GetComponent<Game>();
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    /// <summary>
    /// Reached for the item and bomb prefabs that the ball holds.
    /// </summary>
    Ball BallPrefab
    {
        get { return player.objBall.GetComponent<Ball>(); }
    }

    static void Wait(float seconds)
    {
        // Steps round(seconds / Time.deltaTime) frames; with a step of 0.02, Wait(0.5f) runs 25
        // frames and Wait(0.04f) runs 2, while any time under half a step runs none.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Host.Step();
        }
    }

    static GameObject Spawn(GameObject prefab, Vector2 position)
    {
        return UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
    }

    /// <summary>
    /// The last block of that name: for "Block", the right end of stage 1's second row.
    /// </summary>
    static GameObject Block(string name)
    {
        // Last throws if no block of that name is left.
        return GameObject.FindGameObjectsWithTag("Block").Last(b => b.name == name);
    }

    static string[] Cells(string stage)
    {
        // Splitting on both commas and newlines gives one entry per cell, and a trailing newline
        // adds an empty entry that callers must skip.
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", stage + ".csv")).Split(',', '\n');
    }

    /// <summary>
    /// A ball served in the middle of the field, then put at the position with the velocity.
    /// </summary>
    GameObject Ball(Vector2 position, float vx, float vy)
    {
        GameObject ball = Spawn(player.objBall, new Vector2(-1.2f, 0));
        // The position and velocity are set after one step, so they come after anything the ball
        // does on its first frame.
        Host.Step();
        ball.transform.position = position;
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
        return ball;
    }

    /// <summary>
    /// A ball 0.05 under the block, flying up.
    /// </summary>
    GameObject BallUnder(GameObject block)
    {
        return Ball(block.transform.position - new Vector3(0, 0.35f, 0), 2.5f, 6.5f);
    }

    [Fact]
    public void TitleButtonsStartTheGameAndQuitAndTheTitleSetsTheResolution()
    {
        // Starting from 0 by 0 means the 1024 by 768 check can only pass if the Title scene set
        // it.
        Screen.SetResolution(0, 0, false);
        SceneManager.LoadScene("Title");
        Host.Step();
        Host.Step();
        Assert.Equal((1024, 768), (Screen.width, Screen.height));
        Main main = (Main)GameObject.FindObjectOfType(typeof(Main));
        main.Eixt();
        Assert.True(Host.Quit);
        main.GameStart();
        Host.Step();
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StageFileLaysOutOnePrefabOfItsKindForEachCellButZero()
    {
        string[] cells = Cells("stage1");
        // Index 0 is null because cell "0" places nothing; kinds 1 to 3 match the prefab names
        // they spawn.
        string[] names = { null, "Block", "HardBlock", "Enemy" };
        for (int kind = 1; kind <= 3; kind++)
        {
            Assert.Equal(cells.Count(c => c == kind.ToString()), GameObject.FindGameObjectsWithTag("Block").Count(b => b.name == names[kind]));
        }
    }

    [Fact]
    public void PlayerMovesWithTheKeyAndWithThePadWhenNoKeyIsHeld()
    {
        Host.Axis("Key_RightLeft", 1);
        // The key pushes right and the pad left at once; the key wins, and once it is released the
        // pad moves the player left by more than 0.5.
        Host.Axis("JoyPad_RightLeft", -1);
        Wait(0.5f);
        float x = player.transform.position.x;
        Assert.True(x > 0.5f);
        Host.Axis("Key_RightLeft", 0);
        Wait(0.5f);
        Assert.True(player.transform.position.x < x - 0.5f);
    }

    [Fact]
    public void ShotsSpawnWithAnEffectBounceTheBallAndRemoveEachOther()
    {
        Host.Press("Fore");
        Host.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("Shot"));
        Assert.NotNull(GameObject.Find("ShotEffect"));
        Host.Press("Back");
        Host.Step();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Shot").Length);
        // After 0.6 seconds neither shot is left.
        Wait(0.6f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Shot"));

        // The ball sits just under the shot and flies up, so after the hit its y velocity must
        // turn negative.
        GameObject ball = Ball(new Vector2(2, -1.35f), 1, 4);
        Spawn(player.shotPrefab, new Vector2(2, -1.1f));
        Wait(0.1f);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y < 0);
    }

    [Fact]
    public void ServeTakesACreditAndTheBallFliesUpWithinTheSpeedRules()
    {
        Host.Press("Serve");
        Host.Step();
        Host.Step();
        Assert.Equal(9, game.BallCnt);
        Rigidbody2D body = Assert.Single(GameObject.FindGameObjectsWithTag("Ball")).GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 3);
        // With x at 0 and y at 20, one step must replace x with exactly -1 and bring y down to at
        // most 8.
        body.velocity = new Vector2(0, 20);
        Host.Step();
        Assert.Equal(-1, body.velocity.x);
        Assert.True(body.velocity.y <= 8);
    }

    [Fact]
    public void ServeIsRefusedWithoutACreditOrOutOfPlay()
    {
        game.BallCnt = 0;
        Host.Press("Serve");
        Wait(0.1f);
        // This second case has a credit but is out of play at state 2, and it must still spawn no
        // ball.
        game.BallCnt = 5;
        game.gameState = 2;
        Host.Press("Serve");
        Wait(0.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ball"));
    }

    [Fact]
    public void BallBreaksABlockForPointTimesSpeedWithAnEffectAndAnItemDrop()
    {
        // The seed fixes the random item drop, so exactly one item appears.
        Random.InitState(1);
        GameObject block = Block("Block");
        BallUnder(block);
        Host.Step();
        Assert.Equal(10 * (6 + 2), game.Score);
        Assert.Equal(1, game.BreakCnt);
        // A destroyed Unity object compares as false, which is how these checks see removal.
        Assert.False(block);
        Assert.NotNull(GameObject.Find("Blast"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Item"));
    }

    [Fact]
    public void OutTakesAnOutAndTheBallLeavesAfterThreeSecondsAndBallContactCostsHp()
    {
        // At y -4.1 and falling, the ball takes an out at once, then is still there at 2.9 seconds
        // and gone by 3.1.
        GameObject ball = Ball(new Vector2(3, -4.1f), 1, -4);
        Host.Step();
        Assert.Equal(9, game.OutCnt);
        Wait(2.9f);
        Assert.True(ball);
        Wait(0.2f);
        Assert.False(ball);

        // Placed at the player's height, the ball touches the player and HP drops to 19.
        Ball(new Vector2(0, -2.8f), 1, -4);
        Wait(0.1f);
        Assert.Equal(19, player.HP);
    }

    [Fact]
    public void ItemsCaughtByThePlayerAddTheirPowers()
    {
        // Each item prefab spawns on the player, so one step catches every one.
        foreach (GameObject item in BallPrefab.objItem)
        {
            Spawn(item, player.transform.position);
        }
        Host.Step();
        Assert.Equal((20, 10, 10), (game.KOUKA, game.KYODAI, game.BAKUHA));
        Assert.Equal((11, 11), (game.BallCnt, game.OutCnt));
        Assert.Equal(25, player.HP);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
    }

    [Fact]
    public void PowerTimersCountDownOnceASecondOnlyInPlay()
    {
        // From 3 the timer drops to 2 after 1.1 seconds, then holds at 2 once gameState is 2.
        game.KOUKA = 3;
        Wait(1.1f);
        Assert.Equal(2, game.KOUKA);
        game.gameState = 2;
        Wait(1.1f);
        Assert.Equal(2, game.KOUKA);
    }

    [Fact]
    public void KoukaGivesAttackThreeUntilItRunsOutAndKyodaiALargeBall()
    {
        game.KOUKA = 1;
        game.KYODAI = 1;
        GameObject hardBlock = Block("HardBlock");
        GameObject ball = BallUnder(hardBlock);
        Host.Step();
        Assert.False(hardBlock);
        // The ball is scaled to 0.7 while KYODAI runs and back to 0.2 once it is 0.
        Assert.Equal(0.7f, ball.transform.localScale.x);

        game.KOUKA = 0;
        game.KYODAI = 0;
        Host.Step();
        Assert.Equal(0.2f, ball.transform.localScale.x);
        GameObject block = Block("Block");
        // Without KOUKA a hit takes one HP, so 3 becomes 2 and the block stays.
        block.GetComponent<Block>().HP = 3;
        BallUnder(block);
        Host.Step();
        Assert.Equal(2, block.GetComponent<Block>().HP);
    }

    [Fact]
    public void BakuhaMakesABlockHitSpawnThreeBombsAndBoundRemovesBombs()
    {
        game.BAKUHA = 5;
        BallUnder(Block("Block"));
        Host.Step();
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bom").Length);

        // A bomb spawned at x -6.7 is removed within one step.
        GameObject bom = Spawn(BallPrefab.objBom, new Vector2(-6.7f, 0));
        Host.Step();
        Assert.False(bom);
    }

    [Fact]
    public void BombHitsRunTheBlockHandlerDamagedSpriteAtTwoAndFlashAtZero()
    {
        GameObject block = Block("HardBlock");
        // The first bomb hit leaves HP 1 and the Damaged sprite, adding 100; the second removes
        // the block and adds another 100.
        Spawn(BallPrefab.objBom, block.transform.position);
        Host.Step();
        Assert.Equal(100, game.Score);
        Assert.Equal(1, block.GetComponent<Block>().HP);
        Assert.Equal("Damaged", block.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("DeleteBlock", GameObject.Find("SE").GetComponent<AudioSource>().clip.name);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bom"));
        Host.Step();
        Assert.Equal(200, game.Score);
        Assert.False(block);
        Assert.NotNull(GameObject.Find("BlockFlash"));
    }

    [Fact]
    public void EnemyWalksARandomWayEveryHalfSecondAndGoesUpBelowZero()
    {
        // The seed fixes the random walk; after 0.6 seconds the enemy has moved.
        Random.InitState(1);
        GameObject enemy = Block("Enemy");
        Vector3 start = enemy.transform.position;
        Wait(0.6f);
        Assert.NotEqual(start, enemy.transform.position);

        // Below y 0 the enemy's velocity becomes (0, 2) on the next step.
        enemy.transform.position = new Vector3(2, -1, 0);
        Host.Step();
        Assert.Equal(new Vector2(0, 2), enemy.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void StageClearRefundsBallsRaisesTheBannerLoadsTheNextStageThenTheEnd()
    {
        Host.Press("Serve");
        Wait(0.04f);
        // Setting every block's HP to 0 clears the stage on the next frames.
        Array.ForEach(GameObject.FindGameObjectsWithTag("Block"), b => b.GetComponent<Block>().HP = 0);
        Wait(0.04f);
        // The clear gives back the served ball, so BallCnt returns to 10 and no ball is left.
        Assert.Equal(10, game.BallCnt);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ball"));
        Transform banner = GameObject.Find("Clear").transform;
        Wait(1);
        Assert.True(banner.position.y > -5);
        Wait(8.5f);
        // After about 9.5 seconds stage 2 is laid out, one block for each cell that is neither "0"
        // nor empty.
        Assert.Equal(Cells("stage2").Count(c => c != "0" && c != ""), GameObject.FindGameObjectsWithTag("Block").Length);

        // Clearing stage 2 shows End and sets gameState to 2.
        Array.ForEach(GameObject.FindGameObjectsWithTag("Block"), b => b.GetComponent<Block>().HP = 0);
        Wait(9.5f);
        Assert.NotNull(GameObject.Find("End"));
        Assert.Equal(2, game.gameState);
    }

    [Fact]
    public void NoOutsLeftEndsTheGameClearsBallsAndItemsAndReturnsToTheTitle()
    {
        GameObject ball = Ball(new Vector2(-1.2f, 0), 1, 4);
        GameObject item = Spawn(BallPrefab.objItem[0], new Vector2(3, 0));
        // With no outs left, one step sets gameState to 1, resets BallCnt to 10 and removes both
        // the ball and the item.
        game.OutCnt = 0;
        Host.Step();
        Assert.Equal(1, game.gameState);
        Assert.Equal(10, game.BallCnt);
        Assert.False(ball);
        Assert.False(item);
        Transform banner = GameObject.Find("GameOver").transform;
        Wait(1);
        // The GameOver banner moves down within a second, and after 11.5 seconds in all the Title
        // scene is active.
        Assert.True(banner.position.y < 9);
        Wait(10.5f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HpBelowOneAlsoEndsTheGame()
    {
        player.HP = 0;
        Wait(0.04f);
        Assert.Equal(1, game.gameState);
    }

    [Fact]
    public void HudDigitsShowTheCounterRightmostFirstWithBlankOrZeroLeadingDigits()
    {
        // For 42 the rightmost digit object score1 shows 2 and score2 shows 4, while score3 is
        // hidden until flagDrawZero makes it draw 0.
        game.Score = 42;
        Host.Step();
        SpriteRenderer[] digits = Enumerable.Range(1, 3).Select(d => GameObject.Find("score" + d).GetComponent<SpriteRenderer>()).ToArray();
        Assert.Equal("2", digits[0].sprite.name);
        Assert.Equal("4", digits[1].sprite.name);
        Assert.False(digits[2].enabled);
        digits[2].GetComponent<SuujiUI>().flagDrawZero = true;
        Host.Step();
        Assert.True(digits[2].enabled);
        Assert.Equal("0", digits[2].sprite.name);
    }

    [Fact]
    public void EffectsLeaveAfterTheirTimeAndEscapeQuitsInAnyState()
    {
        // BlockFlash is still there at 0.4 seconds and gone by 0.6.
        GameObject flash = Spawn((GameObject)Resources.Load("BlockFlash"), Vector2.up);
        Wait(0.4f);
        Assert.True(flash);
        Wait(0.2f);
        Assert.False(flash);
        game.gameState = 1;
        // Escape quits even with gameState at 1.
        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.True(Host.Quit);
    }
}
