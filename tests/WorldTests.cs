using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Host
{
    public WorldTests() => SceneManager.LoadScene("credits");

    [Fact]
    public void MatrixScrollsTheBackgroundWithTime()
    {
        var background = Add<RawImage>("background");
        background.gameObject.AddComponent<Matrix>();
        Engine.Run(0.5f);
        Vector2 offset = background.material.mainTextureOffset;
        Assert.Equal(0, offset.x);
        Assert.Equal(Time.time * 0.5f, offset.y);
    }

    [Fact]
    public void CreditsScrollUpAHundredPerSecond()
    {
        var content = Add<scroll>("content").GetComponent<RectTransform>();
        Engine.Run(1.5f);
        Assert.Equal(150, content.anchoredPosition.y, 2);
    }
}
