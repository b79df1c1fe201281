/*
 * Plays nine-ball and title scenes through the Game helpers to check the ball control panel, spin
 * choice, aim display and help pages. NineBallReady starts a two-player game without the CPU. It
 * waits until a shot is allowed, the game state is 1 and no production runs. It then puts Ball0 at
 * a fixed spot and returns the panel. It also sets the shared static gm that the aim test reads.
 */
using UnityEngine;
using Xunit;

public class ShotPanelTests
{
    static GameMaster gm;

    static BallControlUIMaster NineBallReady()
    {
        Game.Start("NineBall", ("GameTypeNumber", 0), ("People", 2), ("CPUMode", 0));
        gm = Game.Get<GameMaster>("GameMaster");
        NineBallRules rules = Game.Get<NineBallRules>("NineBallRules");
        Assert.True(Game.Until(() => gm.ShotFlg && rules.GameState == 1 && !rules.ProductionFlg));
        // A fixed cue ball spot makes shot speeds and aim geometry comparable between shots.
        Scene.Named("Ball0").transform.position = new Vector3(0, 20, -361);
        return Game.Get<BallControlUIMaster>("BallControlWindowMaster");
    }

    [Fact]
    public void PanelSlidesInShowsItsButtonOnAndClosesByItself()
    {
        BallControlUIMaster panel = NineBallReady();
        Game.Run("click GyroButton MoveChange", "frames 60");
        Assert.Equal(1, panel.WindowPosState);
        // Slot 1 puts the window at x 250; after 200 more frames it closes itself and the button
        // turns OFF.
        Assert.Equal(250, Scene.Named("BallControlWindow").transform.position.x, 0);
        Assert.Equal("button_ballControlON", Game.Get<tk2dSprite>("GyroButton").spriteName);
        Game.Run("frames 200");
        Assert.Equal(0, panel.WindowPosState);
        Assert.Equal("button_ballControlOFF", Game.Get<tk2dSprite>("GyroButton").spriteName);
    }

    [Fact]
    public void ChosenSpinIsKeptAndDrivesTheNextShot()
    {
        BallControlUIMaster panel = NineBallReady();
        Game.ShootToward(new Vector3(0, 20, 0), 150);
        // Speed of a shot with no spin toward the same target at the same power, used as the
        // baseline for the push shot.
        float normal = Scene.Named("Ball0").rigidbody.velocity.magnitude;

        panel = NineBallReady();
        Game.Run("click Gyro3 GyroSetOn", "frames 1");
        Assert.Equal(3, SaveLoad.data.tempData.shotType);
        Assert.True(Scene.Named("Aim3").activeSelf);
        Assert.False(Scene.Named("Aim0").activeSelf);
        Game.ShootToward(new Vector3(0, 20, 0), 150);
        Assert.Equal(BallShot.ShotType.PUSH_SHOT, Game.Get<BallShot>("Ball0").shotType);
        // The expected push speed is the baseline times 12.1 * 1.2 / (15.4 * 1.14) = 14.52 /
        // 17.556, about 0.827, compared to whole units.
        Assert.Equal(normal * 12.1f * 1.2f / (15.4f * 1.14f), Scene.Named("Ball0").rigidbody.velocity.magnitude, 0);
    }

    [Fact]
    public void JumpButtonTogglesBackToTheNormalShot()
    {
        BallControlUIMaster panel = NineBallReady();
        Game.Run("click Gyro9 OnJumpSetting", "frames 1");
        Assert.Equal(9, panel.MasterGyroType);
        Assert.Equal("button_jumpButtonON", Game.Get<tk2dSprite>("Gyro9").spriteName);
        Assert.True(Scene.Named("Mask0").activeSelf && Scene.Named("JumpPoint0").activeSelf);
        // The second click returns MasterGyroType from 9 to 0 and hides the jump mask.
        Game.Run("click Gyro9 OnJumpSetting", "frames 1");
        Assert.Equal(0, panel.MasterGyroType);
        Assert.Equal("button_jumpBallOFF", Game.Get<tk2dSprite>("Gyro9").spriteName);
        Assert.False(Scene.Named("Mask0").activeSelf);
    }

    [Fact]
    public void AimDisplayFollowsTheDrag()
    {
        NineBallReady();
        Game.Run("mouse 360 279", "press", "frames 2", "mouse 360 100", "frames 2");
        BallTouchManager touch = gm.BallTouchManager;
        // The drag covers 279 - 100 = 179 pixels along y, and the distance read back, 89.5, is
        // half of that.
        Assert.Equal(89.5f, touch.Distance, 0);
        Assert.True(Scene.Named("Cue").activeSelf);
        Assert.Equal(180, Scene.Named("Arrow").transform.eulerAngles.y, 1);
        Vector3 guideEnd = Game.Get<LineRenderer>("GuidLine").positions[1];
        Assert.Equal(275, guideEnd.z, 0);
        // For this aim, MaercerPos sits exactly on Ball1.
        Assert.Equal(Scene.Named("Ball1").transform.position, Scene.Named("MaercerPos").transform.position);
        Assert.Equal(5, Scene.Named("WhiteBallShadow").transform.position.y, 0);
        Assert.Contains("1P", Game.Get<GUIText>("PlayerText").text);
        Game.Run("frames 60");
        Assert.StartsWith("FPS : ", Game.Get<GUIText>("FpsText").text);
    }

    [Fact]
    public void HelpPagesSlideAndShowTheirOwnObjects()
    {
        // Select started without IsFirst opens help on page 0, with its back arrow disabled.
        Game.Start("Select");
        Game.Frames(2);
        HelpWindowMaster help = Game.Get<HelpWindowMaster>("HelpWindow");
        Assert.True(Scene.Named("Help").activeSelf);
        Assert.False(Game.Get<tk2dButton>("HelpBackArrow").enabled);
        Game.Run("click HelpNextArrow NextPageArrow", "frames 90");
        Assert.Equal(1, help.NowPageNumber);
        Assert.InRange(Scene.Named("HelpPage1").transform.position.x, 0f, 40f);
        Assert.True(Scene.Named("HelpPageObj1").activeSelf);
        Assert.False(Scene.Named("HelpPageObj0").activeSelf);
        // The second forward click reaches the last page, disabling the next arrow and greying it
        // to alpha 0.5, so the back click lands on page 1.
        Game.Run("click HelpNextArrow NextPageArrow", "frames 2");
        Assert.False(Game.Get<tk2dButton>("HelpNextArrow").enabled);
        Assert.Equal(0.5f, Game.Get<tk2dSprite>("HelpNextArrow").color.a);
        Game.Run("click HelpBackArrow BackPageArrow", "frames 2");
        Assert.Equal(1, help.NowPageNumber);
    }

    [Fact]
    public void BallControlHelpShowsTheChosenAimAndFadesItsPage()
    {
        Game.Start("title");
        // Choosing spin 3 swaps the aim markers and, within 100 frames, fades page 0 to alpha 0
        // and page 3 to 1.
        Game.Run("click HelpGyro3 GyroSetOn", "frames 100");
        Assert.True(Scene.Named("HelpAim3").activeSelf);
        Assert.False(Scene.Named("HelpAim0").activeSelf);
        Assert.Equal(0, Game.Get<tk2dSprite>("BallHelpPage0").color.a, 2);
        Assert.Equal(1, Game.Get<tk2dSprite>("BallHelpPage3").color.a, 2);
        Game.Run("click HelpGyro9 OnJumpSetting", "frames 100");
        Assert.Equal("button_jumpButtonON", Game.Get<tk2dSprite>("HelpGyro9").spriteName);
        Assert.Equal(1, Game.Get<tk2dSprite>("BallHelpPage9").color.a, 2);
        // A second jump click returns the help window to type 0.
        Game.Run("click HelpGyro9 OnJumpSetting", "frames 1");
        Assert.Equal(0, Game.Get<BallControlHelpWindowMaster>("BallControlHelpWindow").MasterGyroType);
    }
}
