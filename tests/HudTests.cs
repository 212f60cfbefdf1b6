using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HudTests
{
    [Fact]
    public void DigitsShowTheNumberRightmostFirstWithBlankOrZeroLeadingDigits()
    {
        SuujiUI[] digits = new SuujiUI[3];
        Host.Scene("Hud", () =>
        {
            GameObject counter = new GameObject("counter");
            counter.AddComponent<SendNum>().number = "42";
            for (int d = 1; d <= 3; d++)
            {
                GameObject child = new GameObject("digit" + d);
                child.AddComponent<SpriteRenderer>();
                digits[d - 1] = child.AddComponent<SuujiUI>();
                digits[d - 1].digit = d;
                digits[d - 1].spNo = new Sprite[] { new Sprite("0"), null, new Sprite("2"), null, new Sprite("4") };
                child.transform.parent = counter.transform;
            }
        });
        SceneManager.LoadScene("Hud");
        Host.Step();
        Host.Step();
        SpriteRenderer[] shown = System.Array.ConvertAll(digits, d => d.GetComponent<SpriteRenderer>());
        Assert.Equal("2", shown[0].sprite.name);
        Assert.Equal("4", shown[1].sprite.name);
        Assert.False(shown[2].enabled);

        digits[2].flagDrawZero = true;
        Host.Step();
        Assert.True(shown[2].enabled);
        Assert.Equal("0", shown[2].sprite.name);
    }
}
