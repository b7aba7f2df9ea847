/*
 * Each case writes the ad server's files into the folder that WWW_FOLDER points at and loads the
 * menu. It then checks what is drawn and which links are opened, read from the printed OpenURL
 * lines. newAds.txt holds the focal ad's type, image file and link, one per line. popup.txt holds
 * whether the popup is on, its id, image, link, and internal or external.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu's two ad displays, with ad server files that each test writes.</summary>
public class AdsTests : SceneTest
{
    void serve(string name, string text)
    {
        // Every call also copies the same picture to image.png, overwriting it, so the files can
        // always name image.png. The source path climbs four folders up from the build output.
        File.WriteAllText(Path.Combine(folder, name), text);
        File.Copy(Path.Combine(System.AppContext.BaseDirectory, "../../../../stubs/ads/focalAd.png"), Path.Combine(folder, "image.png"), true);
    }

    /// <summary>The link was opened, or with null nothing was.</summary>
    void assertOpened(string opened)
    {
        // The whole output since the case began is searched, so null means no link was opened at
        // all.
        if (opened == null)
            Assert.DoesNotContain("OpenURL", output.ToString());
        else
            Assert.Contains(opened, output.ToString());
    }

    [Theory]
    [InlineData("notification-top")]
    [InlineData("notification-bottom")]
    [InlineData("bubbles")]
    [InlineData("interstitial-scale")]
    [InlineData("interstitial-left")]
    [InlineData("interstitial-top")]
    [InlineData("interstitial-small-scale")]
    [InlineData("interstitial-small-left")]
    [InlineData("interstitial-small-top")]
    [InlineData("interstitial-full-scale")]
    [InlineData("interstitial-full-left")]
    [InlineData("interstitial-full-top")]
    public void theFocalAdDrawsItsLayoutAndATapOpensItsLink(string adType)
    {
        serve("newAds.txt", adType + "\nimage.png\nhttps://games.example/nitro\n");
        play(0, "wait 1");
        Assert.Equal(600, drawn("ad").style.normal.background.width);
        // Interstitial layouts are tapped through their empty style area, the rest through the ad
        // itself. Either tap opens the link and removes the ad.
        click(drawn(adType.StartsWith("interstitial") ? "empty" : "ad"));
        Assert.Contains("OpenURL https://games.example/nitro", output.ToString());
        Assert.Null(drawn("ad"));
    }

    [Fact]
    public void theBubbleRisesFromTheScreenBottomAndSways()
    {
        serve("newAds.txt", "bubbles\nimage.png\nhttps://games.example/nitro\n");
        play(0, "wait 1");
        Rect first = drawn("bubble").rect;
        run("wait 1");
        // The first bubble sits 15 to 25 pixels above the screen bottom, and a second later it has
        // moved sideways.
        Assert.InRange(first.y, Screen.height - 25, Screen.height - 15);
        Assert.NotEqual(first.x, drawn("bubble").rect.x);
    }

    [Fact]
    public void theFocalAdClosesAndAnAdTypeOfFalseShowsNothing()
    {
        serve("newAds.txt", "interstitial-scale\nimage.png\nhttps://games.example/nitro\n");
        play(0, "wait 1");
        click(drawn("close"));
        Assert.Null(drawn("ad"));
        Assert.DoesNotContain("OpenURL", output.ToString());
        serve("newAds.txt", "false\nimage.png\nhttps://games.example/nitro\n");
        play(0, "wait 1");
        Assert.Null(drawn("ad"));
    }

    /// <summary>
    /// A link starting with http is opened with its space escaped. One that starts with http but
    /// goes no further opens nothing. Any other text is taken as a store id and opened as a market
    /// link.
    /// </summary>
    [Theory]
    [InlineData("http://games.example/a b", "OpenURL http://games.example/a%20b")]
    [InlineData("httpx:bad", null)]
    [InlineData("com.example.game two", "OpenURL market://details?id=com.example.game%20two")]
    public void theFocalAdOpensWebLinksAsTheyAreAndElseAStoreId(string link, string opened)
    {
        serve("newAds.txt", "notification-top\nimage.png\n" + link + "\n");
        play(0, "wait 1");
        click(drawn("ad"));
        assertOpened(opened);
    }

    [Fact]
    public void aTapOnThePopupOpensTheStoreAndItIsNotShownAgain()
    {
        PlayerPrefs.SetInt("audioLis", 1);
        // audioLis 1 lets the button sound print. The last button drawn is the one that opens the
        // store. Saving the file's id 7 as adID keeps the next menu load from showing the popup.
        serve("popup.txt", "true\n7\nimage.png\ncom.example.nitro\ninternal\n");
        play(0, "wait 1");
        Assert.NotNull(drawn("window"));
        click(Host.drawn.FindLast(d => d.kind == "button"));
        Assert.Contains("OpenURL market://details?id=com.example.nitro", output.ToString());
        Assert.Contains("sound button", output.ToString());
        Assert.Null(drawn("window"));
        Assert.Equal(7, PlayerPrefs.GetInt("adID"));
        play(0, "wait 1");
        Assert.Null(drawn("window"));
    }

    [Fact]
    public void thePopupClosesByItsButtonOrEscape()
    {
        serve("popup.txt", "true\n3\nimage.png\nhttps://games.example/nitro\nexternal\n");
        play(0, "wait 1");
        click(drawn("exit"));
        Assert.Null(drawn("window"));
        Assert.Equal(3, PlayerPrefs.GetInt("adID"));
        // adID is reset so that closing by Escape must save the id again.
        PlayerPrefs.SetInt("adID", 0);
        play(0, "wait 1", "hold Escape", "release Escape", "wait 0.05");
        Assert.Null(drawn("window"));
        Assert.Equal(3, PlayerPrefs.GetInt("adID"));
        Assert.DoesNotContain("OpenURL", output.ToString());
        Assert.DoesNotContain("sound button", output.ToString());
    }

    [Theory]
    [InlineData("true", "https://games.example/nitro", "OpenURL https://games.example/nitro")]
    [InlineData("true", "javascript:alert(1)", null)]
    [InlineData("true", "file:///etc/passwd", null)]
    [InlineData("true", "games.example/nitro", null)]
    [InlineData("false", "https://games.example/nitro", null)]
    public void anExternalPopupOpensOnlyWebAndStoreLinks(string enabled, string link, string opened)
    {
        // Only an enabled popup draws a window. Of the external links, only the https one is
        // opened.
        serve("popup.txt", enabled + "\n3\nimage.png\n" + link + "\nexternal\n");
        play(0, "wait 1");
        Assert.Equal(enabled == "true", drawn("window") != null);
        if (enabled == "true")
            click(Host.drawn.FindLast(d => d.kind == "button"));
        assertOpened(opened);
    }
}
