/*
 * Keeps the match state that the other scripts read and write through the ObjSystem object:
 * credits, outs, score, player HP, block counts and three power-up timers. gameState drives the
 * flow. State 3 loads the next stage and moves to 0 (play). Breaking every block moves to 2, and
 * the clear banner later sets 3 again. Running out of outs or HP moves to 1. Every frame Info
 * pushes the counters to the SendNum displays.
 */
using UnityEngine;
using System;
using System.IO;

public class Game : MonoBehaviour
{
    const float worldTop = 4f;
    const float worldLeft = 5.7f;


    int StageNo = 0;
    int BlockCnt;
    public int BreakCnt = 0;
    const int CREDIT = 15;
    public int BallCnt = CREDIT;
    public int OutCnt = CREDIT;
    public int Score = 0;

    public GameObject[] objBlock;
    public GameObject objCredit;
    public GameObject objScore;
    public GameObject objGameOver;
    public GameObject objClear;
    public GameObject objEnd;

    public int gameState = 0;
    // Use this for initialization
    void Start()
    {
        Cursor.visible = false;
        // State 3 makes the first Update load stage 0, so GetStageName must have filled StageName
        // by then.
        gameState = 3;
        GetStageName();
    }

    public GameObject objKouka;
    public GameObject objKyodai;
    public GameObject objBakuha;
    public int KOUKA = 0;
    public int KYODAI = 0;
    public int BAKUHA = 0;
    public int HP = 10;
    public GameObject objHP;
    float ActTime = 1f;
    float AddTime;
    // Update is called once per frame
    void Update()
    {
        Info();

        AddTime += Time.deltaTime;
        // The timers tick down once per second and only in play, so their values are seconds; a
        // KOUKA of 20 lasts about 20 s.
        if(AddTime >= ActTime){
            if(gameState == 0){
                if (KOUKA > 0)
                {
                    KOUKA--;
                }
                if (KYODAI > 0)
                {
                    KYODAI--;
                }
                if (BAKUHA > 0)
                {
                    BAKUHA--;
                }
            }
            AddTime = 0;
        }

        if (gameState == 3)
        {
            BreakCnt = 0;
            // Unused StageName slots stay null, so the first null one marks the end of the stage
            // list.
            if (StageName[StageNo] == null)
            {
                Instantiate(objEnd, new Vector2(0, 7), transform.rotation);
                gameState = 2;
            }
            else
            {
                // Each stage restarts with 10 credits and as many outs, replacing the starting
                // CREDIT values.
                BallCnt = 10;
                OutCnt = BallCnt;
                LoadStage();
                gameState = 0; //ゲーム中
                StageNo++;
            }
        }

        //ステージクリア
        if (BlockCnt <= BreakCnt && gameState == 0)
        {
            // Balls still in play are destroyed, and each is refunded as a credit.
            GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
            foreach (GameObject ball in balls)
            {
                BallCnt += 1;
                Destroy(ball);
            }

            if (gameState != 2)
            {
                Instantiate(objClear, new Vector2(-2.0f, -5.0f), transform.rotation);
            }
            gameState = 2; //ゲームクリア

        }

        //ゲームオーバー
        if (OutCnt <= 0 || HP < 1)
        {
            // HP here is the copy Player writes each frame. The banner and cleanup run once,
            // because later frames already see state 1.
            if (gameState != 1)
            {
                Instantiate(objGameOver, new Vector2(-3, 9), transform.rotation);

                GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
                foreach (GameObject ball in balls)
                {
                    BallCnt += 1;
                    Destroy(ball);
                }

                balls = GameObject.FindGameObjectsWithTag("Item");
                foreach (GameObject ball in balls)
                {
                    Destroy(ball);
                }
            }
            gameState = 1; //ゲームオーバー
        }

    }

    string[,] MyArray = new string[10, 10];
    void GetStageName()
    {
        TextAsset stage = Resources.Load("stageName") as TextAsset;
        StringReader stage_str = new StringReader(stage.text);

        int ii = 0;
        // Each line of the stageName asset becomes one stage name, in order, and StageName has
        // room for 99 of them.
        while (stage_str.Peek() > -1)
        {
            StageName[ii] = stage_str.ReadLine();
            ii++;
        }
    }

    string[] StageName = new string[99];
    void LoadStage()
    {
        // Clearing the grid keeps cells left from a larger previous stage from being placed again.
        Array.Clear(MyArray);
        TextAsset stage = Resources.Load(StageName[StageNo]) as TextAsset;
        StringReader stage_str = new StringReader(stage.text);
        int jj = 0;

        //csvファイルを全て1行ずつ読み込む
        while (stage_str.Peek() > -1)
        {
            // 1行分のデータを分割して配列iに格納
            string stringdata = stage_str.ReadLine();
            string[] i = stringdata.Split(new char[] { ',' });

            //1行のi番目のデータを、csvからエディタで入力した配列に格納する
            for (int k = 0; k < i.Length; k++)
            {
                // The CSV must fit within 10 rows and 10 columns of MyArray.
                MyArray[jj, k] = i[k];
            }
            jj++;
        }

        //csvから呼び出して配列へ格納した情報を、オブジェクトとして配置する
        for (int row = 0; row < 10; row++)
        {
            for (int column = 0; column < 10; column++)
            {
                //指定した要素が存在するか確認
                if (MyArray[row, column] != null)
                {
                    // A non-zero cell value indexes objBlock, and 0 leaves the cell empty.
                    int n = int.Parse(MyArray[row, column]);
                    if (n != 0)
                    {
                        //row = 行 0~9
                        //col = 列 0~9
                        Vector2 objPos = new Vector2((column) * 1.0f - worldLeft, worldTop - (row * 0.45f));
                        Instantiate(objBlock[n], new Vector2(objPos.x, objPos.y), transform.rotation);
                    }
                }
            }
        }
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");
        // Every Block-tagged object is counted right after placing, and the stage clears once
        // BreakCnt reaches that count.
        BlockCnt = blocks.Length;
    }

    void Info()
    {
        // Each value is sent as text for the SuujiUI digits under that display.
        SendNum sn = objCredit.GetComponent<SendNum>();
        sn.number = BallCnt.ToString();
        sn = objScore.GetComponent<SendNum>();
        sn.number = Score.ToString();
        sn = objKouka.GetComponent<SendNum>();
        sn.number = KOUKA.ToString();
        sn = objKyodai.GetComponent<SendNum>();
        sn.number = KYODAI.ToString();
        sn = objBakuha.GetComponent<SendNum>();
        sn.number = BAKUHA.ToString();
        sn = objHP.GetComponent<SendNum>();
        sn.number = HP.ToString();

    }
}
