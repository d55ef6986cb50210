/*
 * Drives the game through Play, which boots the splash scene or builds a numbered level and then
 * runs scripted steps such as waits, clicks, presses, drags, hits and trigger entries. Each step
 * list given to Play.Run returns the text printed meanwhile, in which a played clip shows as
 * "play" and its name and a scene change as "scene" and its name. Tests then check that text,
 * component fields and saved PlayerPrefs ints. Waiting 4.6 seconds from boot reaches the cover,
 * and booting again with Play.Data restarts on the data the earlier run saved.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game, from the scene where a player meets it.</summary>
public class JobTests
{
    [Fact]
    public void SplashBrightensDarkensAndGoesOnToCover()
    {
        Play.Boot();
        Play.Run("wait 2");
        Camera camera = Play.Get<Camera>("Camera");
        // Two seconds into the splash the background's blue lies between 0.5 and 0.7; at 4.4
        // seconds it is under 0.2, and the cover scene follows within another 0.2 seconds.
        Assert.InRange(camera.backgroundColor.b, 0.5f, 0.7f);
        // 9f / 16 and 720f / 1280 are both exactly 0.5625 as floats, so exact equality can hold.
        Assert.Equal(9f / 16, camera.aspect);
        Assert.Equal(60, Application.targetFrameRate);
        Play.Run("wait 2.4");
        Assert.True(camera.backgroundColor.b < 0.2f);
        Assert.Contains("scene Cover", Play.Run("wait 0.2"));
    }

    [Fact]
    public void JsonFileIsWrittenIntoTheDataFolder()
    {
        Play.Boot();
        Play.Run("wait 0.1");
        Assert.True(File.Exists(Path.Combine(Play.Data, "FileName.txt")));
    }

    [Fact]
    public void SoundToggleIsSavedAndShownOnTheNextStart()
    {
        Play.Boot();
        // Sound starts at 1 on a first start, so one click turns it to 0 and swaps the button to
        // the b_13s sprite.
        Play.Run("wait 4.6", "click SetSound");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal("b_13s", Play.Get<UISprite>("SetSound").spriteName);
        // The restart must read the saved 0 back and show it as the button's normal sprite; a
        // second click then stores 1 and shows b_13.
        Play.Boot(Play.Data);
        Play.Run("wait 4.6");
        Assert.Equal("b_13s", Play.Get<UIButton>("SetSound").normalSprite);
        Play.Run("click SetSound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal("b_13", Play.Get<UISprite>("SetSound").spriteName);
    }

    [Fact]
    public void CoverPanelPagesBallDailyResetAdAndQuit()
    {
        Play.Boot();
        PlayerPrefs.SetInt("TLPay", 20);
        // Month 13 can never equal DateTime.Now.Month, so reaching the cover must take the reset
        // path that sets TLPay to 0 and stores the current month.
        PlayerPrefs.SetInt("month", 13);
        string printed = Play.Run("wait 4.6");
        Assert.Contains("AndroidUse: interstitial ad asked for", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("TLPay"));
        Assert.Equal(System.DateTime.Now.Month, PlayerPrefs.GetInt("month"));

        // Each click on ChooseLevelShow flips the panel: the first brings it to full alpha within
        // 0.5 seconds, the second back to 0.
        Play.Run("click ChooseLevelShow", "wait 0.5");
        Assert.Equal(1, Play.Get<UIWidget>("ChoosePanel").alpha);
        Play.Run("click ChooseLevelShow", "wait 0.5");
        Assert.Equal(0, Play.Get<UIWidget>("ChoosePanel").alpha);

        // -1440 is two widths of the 720-pixel screen, which makes Page3 current at full alpha
        // while Page1 is left at 0.3 alpha and 1.2 scale.
        Play.Run("move PanelScro -1440 0");
        Transform pages = GameObject.Find("PageAll").transform;
        Assert.Equal(1, pages.Find("Page3").GetComponent<UISprite>().alpha);
        Assert.Equal(0.3f, pages.Find("Page1").GetComponent<UISprite>().alpha);
        Assert.Equal(1.2f, pages.Find("Page1").localScale.x);

        Play.Run("click BallGo");
        Assert.Equal(-0.8f, Play.Get<Rigidbody2D>("CoverBall").velocity.x, 3);

        // Escape both reports gameQuit and sets isQuitting.
        Assert.Contains("AndroidUse: gameQuit reported", Play.Run("escape"));
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void LevelSelectOpensUnlockedLevelsOnly()
    {
        Play.Boot();
        PlayerPrefs.SetInt("levelid", 3);
        // With levelid 3, Level2 shows the b_2s sprite, Level3 shows b_2 with its lock hidden, and
        // Level4 keeps its number label hidden.
        Play.Run("wait 4.6", "click ChangeScene", "wait 0.1");
        Assert.Equal("b_2s", Play.Get<UISprite>("Level2").spriteName);
        Assert.Equal("b_2", Play.Get<UISprite>("Level3").spriteName);
        Assert.False(GameObject.Find("Level3").transform.Find("lock").GetComponent<UISprite>().enabled);
        Assert.False(GameObject.Find("Level4").transform.Find("Label").GetComponent<UILabel>().enabled);

        // A click on a level above levelid prints no scene change; a click on Level2 stores 2 as
        // chooselevel and loads the Untitled scene.
        Assert.DoesNotContain("scene", Play.Run("click Level4", "wait 0.1"));
        string printed = Play.Run("click Level2");
        Assert.Equal(2, PlayerPrefs.GetInt("chooselevel"));
        Assert.Contains("scene Untitled", printed);
        Assert.Contains("AndroidUse: gameStart reported", printed);
    }

    [Fact]
    public void LevelIsBuiltWithItsCountsSoundsAndLabels()
    {
        // Level 2 needs 6 destroyed pieces and holds 1 wire; the labels show its number and the
        // one after it.
        Play.Level(2);
        Assert.Equal("Level2(Clone)", Play.Level().name);
        Assert.Equal(6, LevelManager.LevelNeedDestoryNum);
        Assert.Equal(1, LevelManager.WireNum);
        Assert.Equal(10, SoundController.m_soundController.soundControl.Length);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, SoundController.m_soundController.SoundNum);
        Assert.Equal("2", Play.Get<UILabel>("CurrentLevelNum").text);
        Assert.Equal("3", Play.Get<UILabel>("NextLevel").text);
    }

    [Fact]
    public void DragAimsWithHintAndLineAndReleaseShoots()
    {
        Play.Level(1);
        // Through Camera.ScreenToWorldPoint the press at (360, 640) maps to the camera centre and
        // the drag to (480, 800) lies 0.1875 right and 0.25 up of it, a length of 0.3125. The
        // ball's up then points along (0.6, 0.8), which is z 323.13, or minus 36.87 degrees;
        // Points faces the opposite way at 143.13, and its cells are 45 times the drag length
        // apart.
        Play.Run("press 360 640", "drag 480 800");
        Transform ball = GameObject.Find("Ball").transform;
        Assert.Equal(323.13f, ball.eulerAngles.z, 1);
        Assert.Equal(0.1875f, GameObject.Find("HintBall").transform.position.x, 4);
        Assert.Equal(1, Play.Get<UITexture>("HintBall").alpha);
        Transform points = GameObject.Find("Points").transform;
        Assert.Equal(143.13f, points.eulerAngles.z, 1);
        Assert.Equal(45 * 0.3125f, points.GetComponent<UIGrid>().cellHeight, 2);

        // Release shoots along the same (0.6, 0.8) at speed 6, giving (3.6, 4.8), and hides the
        // hint.
        Play.Run("release");
        Vector2 velocity = Play.Get<Rigidbody2D>("Ball").velocity;
        Assert.Equal(3.6f, velocity.x, 3);
        Assert.Equal(4.8f, velocity.y, 3);
        Assert.Equal(0, Play.Get<UITexture>("HintBall").alpha);
    }

    [Fact]
    public void BlocksCountFadeSoundMoveAndTurn()
    {
        Play.Level(2);
        // Mover's position and Spinner's angle are read before the shot so the last asserts can
        // show both changed.
        Vector3 moverAt = GameObject.Find("Mover").transform.position;
        float spinnerZ = GameObject.Find("Spinner").transform.eulerAngles.z;
        Play.Shoot();
        // A plain block plays tone0, counts as one destroyed, fades to factor 0 within 0.5 seconds
        // and stops colliding.
        string printed = Play.Run("hit Block", "wait 0.5");
        Assert.Contains("play tone0", printed);
        Assert.Equal(1, BallControl.m_ballControl.hasDestoryNum);
        Assert.Equal(0, Play.Get<TweenAlpha>("Block").factor);
        Assert.False(Play.Get<Collider2D>("Block").enabled);

        // The white wire also counts and plays tone5; its Sprite child shows on entry and is
        // inactive again within 0.3 seconds.
        printed = Play.Run("enter WireWhite");
        Assert.Contains("play tone5", printed);
        Assert.Equal(2, BallControl.m_ballControl.hasDestoryNum);
        Transform spark = GameObject.Find("WireWhite").transform.Find("Sprite");
        Assert.True(spark.gameObject.activeSelf);
        Play.Run("wait 0.3");
        Assert.False(spark.gameObject.activeSelf);

        // Black pieces leave the count at 2 and play tone5 then tone4 in that order; carriage
        // returns are stripped because Debug.Log goes through Console.WriteLine, which ends lines
        // with \r\n on Windows.
        printed = Play.Run("hit Black", "hit BlackSpinner");
        Assert.Contains("play tone5\nplay tone4", printed.Replace("\r", ""));
        Assert.Equal(2, BallControl.m_ballControl.hasDestoryNum);
        Assert.True(Play.Get<TweenScale>("Black").enabled);
        Assert.NotEqual(moverAt, GameObject.Find("Mover").transform.position);
        Assert.NotEqual(spinnerZ, GameObject.Find("Spinner").transform.eulerAngles.z);
    }

    [Fact]
    public void WormholeShrinksTheBallAndSendsItOutTurned()
    {
        Play.Level(2);
        Play.Shoot();
        // Entering In enables the spring joint and shrinks the ball; by 0.4 seconds the ball sits
        // exactly on Out at full scale.
        Play.Run("enter In", "wait 0.1");
        Assert.True(Play.Get<SpringJoint2D>("Ball").enabled);
        Assert.True(GameObject.Find("Ball").transform.localScale.x < 1);
        Play.Run("wait 0.3");
        Transform ball = GameObject.Find("Ball").transform;
        Transform exit = Play.Level().Find("Hole").Find("Out");
        Assert.Equal(exit.position, ball.position);
        // z 270 turns the ball's up to +x, matching the outgoing velocity (6, 0), the same speed 6
        // as a shot.
        Assert.Equal(270, ball.eulerAngles.z, 2);
        Assert.Equal(6, Play.Get<Rigidbody2D>("Ball").velocity.x, 3);
        Assert.Equal(1, ball.localScale.x);
    }

    [Fact]
    public void FailedShotClearsNothingAndHiddenBlocksComeBack()
    {
        Play.Level(1);
        Play.Shoot();
        // Touching Limit with Block2 still standing prints no scuess and leaves levelid at 1; the
        // next press brings Block1's collider back in the same level object.
        string printed = Play.Run("hit Block1", "enter Limit", "wait 1.5");
        Assert.DoesNotContain("scuess", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("levelid"));
        Play.Run("press 360 640");
        Assert.True(Play.Get<Collider2D>("Block1").enabled);
        Assert.Equal("Level1(Clone)", Play.Level().name);
    }

    [Fact]
    public void ClearedLevelUnlocksTheNextAndNextLevelBuildsIt()
    {
        Play.Level(1);
        Play.Shoot();
        // Hitting both blocks clears level 1: within 2.5 seconds gameEnd is reported and levelid
        // and chooselevel both become 2.
        string printed = Play.Run("hit Block1", "hit Block2", "wait 2.5");
        Assert.Contains("AndroidUse: gameEnd reported", printed);
        Assert.Equal(2, PlayerPrefs.GetInt("levelid"));
        Assert.Equal(2, PlayerPrefs.GetInt("chooselevel"));
        Assert.True(Play.Get<UILabel>("CurrentLevelNum").enabled);
        Assert.True(Play.Get<UILabel>("NextLevel").enabled);
        // NextLevel replaces the Level1 clone with a Level2 one within a second.
        Play.Run("click NextLevel", "wait 1");
        Assert.Equal("Level2(Clone)", Play.Level().name);
        Assert.Null(GameObject.Find("Level1(Clone)"));
    }

    [Fact]
    public void HelpLightPulsesAfterThreePressesAndShowsTheArrowForAHint()
    {
        Play.Level(4);
        // Three press-and-release pairs start the arrow's pulse and light it; a click then leaves
        // helpnum at 2, shows the level's help child, and Label-Num shows the same 2.
        for (int i = 0; i < 3; i++)
        {
            Play.Run("press 360 640", "release");
        }
        Play.Run("wait 0.1");
        Assert.True(Play.Get<TweenScale>("ShowHelpArrow").enabled);
        Assert.True(GameObject.Find("ShowHelpArrow").transform.Find("Light").gameObject.activeSelf);
        Play.Run("click ShowHelpArrow");
        Assert.Equal(2, PlayerPrefs.GetInt("helpnum"));
        Assert.True(Play.Level().Find("help").gameObject.activeSelf);
        Assert.Equal("2", GameObject.Find("Label-Num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ShopSellsHintsAndBillingAnswersUnpaid()
    {
        Play.Level(4);
        // With helpnum 0 the arrow opens the shop, sliding it to the origin; the next two buys
        // take helpnum from 0 to 14 and TLPay to 20, while BuyHelp2 is answered as not paid and
        // adds nothing.
        PlayerPrefs.SetInt("helpnum", 0);
        Play.Run("click ShowHelpArrow", "wait 0.5");
        Assert.Equal(Vector3.zero, GameObject.Find("Shop").transform.localPosition);
        Play.Run("click BuyHelp5", "click BuyHelp9");
        Assert.Equal(14, PlayerPrefs.GetInt("helpnum"));
        Assert.Equal(20, PlayerPrefs.GetInt("TLPay"));
        Assert.Contains("AndroidUse: purchase not paid", Play.Run("click BuyHelp2", "wait 1"));
        Assert.Equal(14, PlayerPrefs.GetInt("helpnum"));
        Play.Run("click ShopBack", "wait 0.5");
        Assert.Equal(2, GameObject.Find("Shop").transform.localPosition.y);
    }

    [Fact]
    public void AchievementLevelsRewardTheFirstPress()
    {
        // The first press on level 20 pays 5 TLPay and marks level_20 with 1.
        Play.Level(20);
        Play.Run("press 360 640", "release");
        Assert.Equal(5, PlayerPrefs.GetInt("TLPay"));
        Assert.Equal(1, PlayerPrefs.GetInt("level_20"));
    }

    [Fact]
    public void BackToMainGoesToTheCover()
    {
        Play.Level(1);
        Assert.Contains("scene Cover", Play.Run("click BackToMain"));
    }

    [Fact]
    public void AfterLevel120TheEndLevelLeadsBackToTheCover()
    {
        Play.Level(120);
        Play.Shoot();
        // After level 120 the NextLevel label is empty, yet a click still builds Level121, whose
        // EndBall leaves at speed 6 straight up.
        Play.ClearB();
        Assert.Equal("", Play.Get<UILabel>("NextLevel").text);
        Play.Run("click NextLevel", "wait 1");
        Assert.Equal("Level121(Clone)", Play.Level().name);
        Assert.Equal(6, Play.Get<Rigidbody2D>("EndBall").velocity.y, 3);
        Assert.Contains("play tone1", Play.Run("hit EndBlock", "wait 0.5"));
        Assert.Equal(0, Play.Get<TweenAlpha>("EndBlock").factor);
        // After Over is hit, the cover comes later than 5.5 seconds and no later than 6.1.
        Assert.DoesNotContain("scene", Play.Run("hit Over", "wait 5.5"));
        Assert.Contains("scene Cover", Play.Run("wait 0.6"));

        // From the cover, level 120 is played again; this time EndBall entering Limit goes to the
        // cover at once.
        Play.Run("click ChangeScene", "click Level120", "wait 0.5");
        Play.Shoot();
        Play.ClearB();
        Play.Run("click NextLevel", "wait 1");
        Assert.Contains("scene Cover", Play.Run("enter Limit EndBall"));
    }

    [Fact]
    public void ProgressIsSetOnFirstStartAndKeptOnTheNext()
    {
        // A first start stores levelid 1, sound 1 and helpnum 3; after helpnum is changed to 7 and
        // level 1 is cleared, a restart on the same data shows Level2 open and keeps 7, so the
        // start does not overwrite saved values.
        Play.Boot();
        Play.Run("wait 4.6");
        Assert.Equal(1, PlayerPrefs.GetInt("levelid"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(3, PlayerPrefs.GetInt("helpnum"));
        PlayerPrefs.SetInt("helpnum", 7);
        Play.Run("click ChangeScene", "click Level1", "wait 0.5");
        Play.Shoot();
        Play.Run("hit Block1", "hit Block2", "wait 2.5");

        Play.Boot(Play.Data);
        Play.Run("wait 4.6", "click ChangeScene", "wait 0.1");
        Assert.Equal("b_2", Play.Get<UISprite>("Level2").spriteName);
        Assert.Equal(7, PlayerPrefs.GetInt("helpnum"));
    }
}
