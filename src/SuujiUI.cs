/*
 * Draws one digit of the parent's SendNum value as a sprite. Digit 1 is the last character, digit
 * 2 the one before it, and so on.
 */
using UnityEngine;

public class SuujiUI : MonoBehaviour
{
    // スプライトレンダラの取得
    private SpriteRenderer MainSpriteRenderer;
    // ゼロを描画するかのフラグ
    public bool flagDrawZero = false;

    public Sprite[] spNo;

    // Use this for initialization
    void Start()
    {
        // スプライトを取得
        MainSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        // The object must have a parent that holds the SendNum to show.
        parentObj = transform.parent.gameObject;
    }

    private string setNum;
    public int digit = 1;

    GameObject parentObj;

    // Update is called once per frame
    void Update()
    {

        SendNum sn = parentObj.GetComponent<SendNum>();

        if (!sn)
        {
            return;
        }
        setNum = sn.number;

        // 値が無い時
        if (setNum == null)
        {
            // 描画停止
            MainSpriteRenderer.enabled = false;
            return;
        }

        // 値がある場合、描画開始
        MainSpriteRenderer.enabled = true ;

        // 数字を取得
        if (digit > 0 && setNum.Length >= digit)
        {
            // 桁数が0でなく、数字の桁数が桁数よりも大きい場合は通常処理
            // 表示切替
            int start = setNum.Length - digit;
            // For "305" and digit 2, start is 1, so "0" is read and spNo[0] is drawn; spNo needs
            // sprites for 0 to 9.
            string str1 = setNum.Substring(start, 1);
            MainSpriteRenderer.sprite = spNo[int.Parse(str1)];
        }
        else
        {
            // Positions beyond the length of the number show 0 when flagDrawZero is set and are
            // hidden otherwise, so 7 on three digits reads either 7 or 007.
            if (flagDrawZero)
            {
                // 0を表示(上位桁がゼロの場合は0を表示)
                MainSpriteRenderer.sprite = spNo[0];
            }
            else
            {
                // 描画停止
                MainSpriteRenderer.enabled = false;
            }
        }
    }
}
