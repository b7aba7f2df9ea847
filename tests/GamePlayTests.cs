/*
 * Each case loads level 1 and drives it with waits, held keys, axis values, touches, tilt and
 * clicks. It then checks the rider object, the GM component and GM's static dead, pause and mute
 * flags. The helpers look objects up afresh on every use, since each play loads the scene anew.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The gameplay scene: riding, gems, crash and save, missiles, and the rules they rest on.</summary>
public class GamePlayTests : SceneTest
{
    static GameObject rider { get { return GameObject.Find("player"); } }
    static GM gm { get { return GameObject.Find("A_Manager").GetComponent<GM>(); } }
    /// <summary>
    /// Reads the speed from the box drawn 130 pixels left of the screen's right edge. It throws if
    /// no such box was drawn.
    /// </summary>
    static int shownSpeed { get { return int.Parse(Host.drawn.Find(d => d.rect.x == Screen.width - 130 && d.kind == "box").text); } }
    static List<GameObject> cars { get { return Host.scene.FindAll(g => g.name == "car"); } }

    [Fact]
    public void upArrowBoostsAndHorizontalSteersAndTilts()
    {
        // A 6 s run with no input gives the baseline. The second run adds boost and right steering
        // from the fourth second, and its score must equal the whole units travelled along z.
        play(1, "wait 4", "wait 2");
        float plain = rider.transform.position.z;
        int plainSpeed = shownSpeed;
        play(1, "wait 4", "hold UpArrow", "axis Horizontal 1", "wait 2");
        Assert.True(rider.transform.position.z > plain + 4);
        Assert.True(shownSpeed > plainSpeed + 20);
        Assert.True(GameObject.Find("rockets").activeSelf);
        Assert.True(rider.transform.position.x > 1.5f);
        Assert.True(rider.transform.eulerAngles.z < -10f);
        Assert.Equal((int)rider.transform.position.z, gm.score);
    }

    [Fact]
    public void nothingMovesBeforeTheCountdownEndsOrWhilePaused()
    {
        // The countdown still reads 1 at 2.9 s, and the rider has moved by 3.1 s. Setting pause
        // then freezes both the rider and the first car.
        play(1, "hold UpArrow", "wait 2.9");
        Assert.Equal(0f, rider.transform.position.z);
        Assert.Equal("1", drawn("1").text);
        run("wait 0.2");
        Assert.True(rider.transform.position.z > 0f);
        GM.pause = true;
        float z = rider.transform.position.z, car = cars[0].transform.position.z;
        run("wait 1");
        Assert.Equal(z, rider.transform.position.z);
        Assert.Equal(car, cars[0].transform.position.z);
    }

    [Fact]
    public void gemsCountInTheRaceAndInTheLifetimeTotal()
    {
        PlayerPrefs.SetInt("gems", 10);
        // The 5 gems picked up in 5 s are added to the 10 saved, and none is left in the scene.
        play(1, "wait 5");
        Assert.Equal(5, gm.gems);
        Assert.Equal(15, PlayerPrefs.GetInt("gems"));
        Assert.Null(GameObject.Find("gem"));
    }

    [Fact]
    public void aCrashIsSavedAndTheShieldPassesThroughTraffic()
    {
        // Boosting for 9 s ends in a crash that slows time to 0.7 and freezes traffic. Save Me
        // undoes all of it. The rider then passes the second car without dying, and the shield is
        // gone 3.5 s after the save.
        play(1, "hold UpArrow", "wait 9");
        Assert.True(GM.dead && GM.pause);
        Assert.Equal(0.7f, Time.timeScale);
        Assert.False(GameObject.Find("wreck(Clone)").GetComponent<Rigidbody>().useGravity);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.Null(GameObject.Find("body"));
        float car = cars[1].transform.position.z;
        run("wait 1");
        Assert.Equal(car, cars[1].transform.position.z);

        click(drawn("Save Me"));
        Assert.False(GM.dead || GM.pause);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("wreck(Clone)"));
        Assert.True(GameObject.Find("body").activeSelf && GameObject.Find("shield").activeSelf);
        run("wait 2");
        Assert.False(GM.dead);
        Assert.True(rider.transform.position.z > cars[1].transform.position.z + 2);
        run("wait 1.5");
        Assert.Null(GameObject.Find("shield"));
    }

    [Fact]
    public void aMissileDestroysTheCarItHits()
    {
        play(1, "wait 3.5");
        // A missile fired at 3.5 s leaves two cars, a blast and its sound, with the rider still
        // alive.
        click(drawn("missileButton"));
        Assert.NotNull(GameObject.Find("missile(Clone)"));
        run("wait 2");
        Assert.Equal(2, cars.Count);
        Assert.Null(GameObject.Find("missile(Clone)"));
        Assert.NotNull(GameObject.Find("blast(Clone)"));
        Assert.Contains("sound blast", output.ToString());
        Assert.False(GM.dead);
    }

    [Fact]
    public void onAndroidTouchesBoostAndTiltSteers()
    {
        // On Android one or two touches boost and tilt steers, while UpArrow alone does not boost.
        play(1, "platform Android", "wait 3.5", "touches 1", "tilt 0.5", "wait 0.5");
        GameObject rockets = GameObject.Find("rockets");
        Assert.True(rockets.activeSelf);
        Assert.True(rider.transform.position.x > 0.5f && rider.transform.eulerAngles.z < -5f);
        run("touches 0", "wait 0.1");
        Assert.False(rockets.activeSelf);
        run("touches 2", "wait 0.1");
        Assert.True(rockets.activeSelf);
        run("hold UpArrow", "touches 0", "wait 0.1");
        Assert.False(rockets.activeSelf);
    }

    [Fact]
    public void soundIsOnOnlyWhenAudioLisIsOne()
    {
        // audioLis is unset at first, which mutes the game.
        play(1, "wait 4");
        Assert.True(GM.mute);
        Assert.DoesNotContain("sound normalSpeed", output.ToString());
        PlayerPrefs.SetInt("audioLis", 1);
        play(1, "wait 4");
        Assert.False(GM.mute);
        Assert.Contains("sound normalSpeed", output.ToString());
    }
}
