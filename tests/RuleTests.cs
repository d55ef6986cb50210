/*
 * Each fact boots the game on a fresh temporary data folder, sets PlayerPrefs to choose a case,
 * drives the game with text commands through Play, then checks the ball, physics, saved prefs and
 * scene objects. Play.cs disables test parallelization, which keeps one fact's console capture and
 * static state apart from another's.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void ShortDragCancelsAndAimNearAnAxisSnaps()
    {
        Play.Level(1);
        // A one-pixel drag counts as no shot, so the ball is expected back at (1000, 1000, 1).
        Play.Run("press 360 640", "drag 361 641", "release");
        Assert.Equal(new Vector3(1000, 1000, 1), GameObject.Find("Ball").transform.position);

        // This drag runs 240 right and 10 down, yet the aim must read exactly 270 degrees with the
        // hint at y 0, so a near-horizontal aim snaps to the axis.
        Play.Run("press 360 640", "drag 600 650");
        Assert.Equal(270, GameObject.Find("Ball").transform.eulerAngles.z, 2);
        Assert.Equal(0, GameObject.Find("HintBall").transform.position.y, 4);
        Play.Run("release");
        // After the snap, the whole launch speed of 6 goes into x.
        Assert.Equal(6, Play.Get<Rigidbody2D>("Ball").velocity.x, 3);
        Assert.Equal(0, Play.Get<Rigidbody2D>("Ball").velocity.y, 3);
    }

    [Fact]
    public void IceCountsOnlyOnItsSecondHit()
    {
        Play.Level(2);
        Play.Shoot();
        // The first hit on Ice must stay silent, count nothing and leave its collider on.
        Assert.DoesNotContain("play", Play.Run("hit Ice"));
        Assert.Equal(0, BallControl.m_ballControl.hasDestoryNum);
        Assert.True(Play.Get<Collider2D>("Ice").enabled);
        Assert.Contains("play tone0", Play.Run("hit Ice"));
        Assert.Equal(1, BallControl.m_ballControl.hasDestoryNum);
        Assert.False(Play.Get<Collider2D>("Ice").enabled);
    }

    [Fact]
    public void StillBallTouchingABlockFailsTheShot()
    {
        Play.Level(1);
        // Hitting a block while the press is still held, before any release, resets the ball and
        // spends nothing.
        Play.Run("press 360 640", "hit Block1");
        Assert.Equal(new Vector3(1000, 1000, 1), GameObject.Find("Ball").transform.position);
        Assert.Equal(0, BallControl.m_ballControl.hasDestoryNum);
        Assert.True(Play.Get<Collider2D>("Block1").enabled);
    }

    [Fact]
    public void HintsCostThreeFromLevel76AndAreNeverSpentBelowZero()
    {
        Play.Level(76);
        // Two hints left is one short of the cost of 3 at level 76.
        PlayerPrefs.SetInt("helpnum", 2);
        Play.Run("click ShowHelpArrow");
        Assert.Equal("Need 3", GameObject.Find("Label-Consume").GetComponent<UILabel>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("helpnum"));
        Assert.False(Play.Level().Find("help").gameObject.activeSelf);

        // Asking for 3 with only 2 stored must leave the 2 untouched rather than going negative.
        SaveData.m_SaveData.SubHelpNum(3);
        Assert.Equal(2, PlayerPrefs.GetInt("helpnum"));

        PlayerPrefs.SetInt("helpnum", 3);
        Play.Run("click ShowHelpArrow");
        // Exactly 3 spends down to 0; the next click with none left opens the Shop.
        Assert.Equal(0, PlayerPrefs.GetInt("helpnum"));
        Assert.True(Play.Level().Find("help").gameObject.activeSelf);
        Assert.Null(GameObject.Find("Shop"));
        Play.Level().Find("help").gameObject.SetActive(false);
        Play.Run("click ShowHelpArrow");
        Assert.NotNull(GameObject.Find("Shop"));
    }

    [Fact]
    public void HelpOverlayOfLevelOneHidesWhileAiming()
    {
        Play.Level(1);
        Transform overlay = Play.Level().Find("HelpAll");
        Play.Run("press 360 640", "drag 360 900");
        Assert.False(overlay.gameObject.activeSelf);
        Play.Run("release");
        Assert.True(overlay.gameObject.activeSelf);
    }

    [Fact]
    public void AchievementIsGivenOnceAndCappedAt30()
    {
        Play.Level(10);
        Play.Run("press 360 640", "release", "press 360 640", "release");
        // Two finished shots on level 10 give 5.
        Assert.Equal(5, PlayerPrefs.GetInt("TLPay"));
        PlayerPrefs.SetInt("level_10", 0);
        // With the level_10 flag cleared and the total already at 30, the total must stay at 30.
        PlayerPrefs.SetInt("TLPay", 30);
        Play.Run("press 360 640", "release");
        Assert.Equal(30, PlayerPrefs.GetInt("TLPay"));
        Assert.Equal(0, PlayerPrefs.GetInt("level_10"));
    }

    [Fact]
    public void PaidPathsRunOnlyThroughTheBillingCallback()
    {
        Play.Level(4);
        Play.Run("click closedADS", "wait 1");
        // A click alone changes nothing; only the callback sets the flag.
        Assert.Equal(0, PlayerPrefs.GetInt("closedADS"));
        LevelManager.m_levelmanager.BuyScuess();
        Assert.Equal(1, PlayerPrefs.GetInt("closedADS"));
        Assert.Null(GameObject.Find("closedADS"));

        Play.Run("click BackToMain", "wait 0.1");
        Assert.Null(GameObject.Find("closedADS"));
        Play.Run("click UnityAD", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt("helpnum"));
        GameObject.Find("UI").GetComponent<UICover>().BuyScuess("order");
        // The cover callback raises hints from 3 to 5.
        Assert.Equal(5, PlayerPrefs.GetInt("helpnum"));
    }

    [Fact]
    public void SoundOffSilencesTones()
    {
        Play.Boot();
        // Sound is turned off before the level loads.
        PlayerPrefs.SetInt("sound", 0);
        Play.Run("wait 4.6", "click ChangeScene", "click Level1", "wait 0.5");
        Play.Shoot();
        Assert.DoesNotContain("play", Play.Run("hit Block1"));
        Assert.Equal(1, BallControl.m_ballControl.hasDestoryNum);
    }
}
