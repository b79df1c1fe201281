/*
 * Runs the title scene through the Game helpers to check the menu window, volume sliders, setting
 * selectors and both start handlers. Results are read from components and PlayerPrefs.
 * NewTitleMaster.Switch gates the menu: with it false, menu buttons are disabled and start clicks
 * do nothing. Selector clicks save their choice to PlayerPrefs within a frame.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void MenuButtonsFollowSwitchAndTheSelectWindowSlides()
    {
        Game.Start("title");
        Game.Get<NewTitleMaster>("TitleMaster").Switch = false;
        Game.Frames(1);
        Assert.False(Game.Get<tk2dButton>("MenuButton0").enabled);
        Assert.True(Game.Get<Splitemove>("SelectWindow").ArrivalFlg);
        // Slot 0 raises the window to about y -200 and enables the back button; slot 1 lowers both
        // to about y -800.
        Game.Run("click TitleMaster SelectWindowMoveUpDown 0", "frames 120");
        Assert.InRange(Scene.Named("SelectWindow").transform.position.y, -215f, -200f);
        Assert.True(Game.Get<Splitemove>("BuckButton").enabled);
        // On its way up, in line with its target, the window has not arrived.
        Assert.False(Game.Get<Splitemove>("SelectWindow").ArrivalFlg);
        Game.Run("click TitleMaster SelectWindowMoveUpDown 1", "frames 120");
        Assert.InRange(Scene.Named("SelectWindow").transform.position.y, -800f, -785f);
        Assert.InRange(Scene.Named("BuckButton").transform.position.y, -800f, -785f);
    }

    [Fact]
    public void DraggedVolumeSliderSetsTheVolumeAndIsKeptAfterARestart()
    {
        Game.Start("title");
        // Dragging to x 260 sets the BGM slider to a quarter, and the same value goes to the music
        // source and the BgmVolume pref.
        Game.Run("mouse 260 600", "click BgmSlider OnMouseDrag", "frames 1", "click BgmSlider OnMouseUp", "frames 1");
        Assert.Equal(0.25f, Game.Get<Slider>("BgmSlider").Percentage, 3);
        Assert.Equal(0.25f, Game.Get<AudioSource>("TitleBgm").volume, 3);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("BgmVolume", 1), 3);
        // After a restart, the slider and the AudioManager source keep 0.25, and the untouched SE
        // slider stays at 1.
        Game.Restart("title");
        Assert.Equal(0.25f, Game.Get<Slider>("BgmSlider").Percentage, 3);
        Assert.Equal(0.25f, SingletonMonoBehaviour<AudioManager>.Instance.GetComponent<AudioSource>().volume, 3);
        Assert.Equal(1f, Game.Get<Slider>("SeSlider").Percentage, 3);
    }

    [Fact]
    public void BattleSettingStepsBothWaysSavesAndGreysItsEnds()
    {
        Game.Start("title");
        // Two right clicks reach the last design, 2, and grey the right arrow to alpha 0.3, so a
        // third click changes nothing.
        Game.Run("click DesignSelectRight RightButton", "frames 1", "click DesignSelectRight RightButton", "frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("Design", 0));
        Assert.False(Game.Get<tk2dButton>("DesignSelectRight").enabled);
        Assert.Equal(0.3f, Game.Get<tk2dSprite>("DesignSelectRight").color.a, 3);
        Game.Run("click DesignSelectRight RightButton", "frames 60");
        Assert.Equal(2, Game.Get<DesignButton>("DesignSelect").StageDate);
        // Each design step moves the row 200 units, putting index 2 at x -400 and index 1 at -200.
        Assert.Equal(-400, Scene.Named("DesignSelect").transform.localPosition.x, 0);
        // The arrows stay on the screen while the items glide, so a choice can be taken back.
        Game.Run("click DesignSelectLeft LeftButton", "frames 60");
        Assert.Equal(1, PlayerPrefs.GetInt("Design", 0));
        Assert.Equal(-200, Scene.Named("DesignSelect").transform.localPosition.x, 0);
    }

    [Fact]
    public void GameStartWithOnePlayerStartsNineBallAgainstTheCpu()
    {
        Game.Start("title");
        // Cleared so that index 0 holds the banner request made by this start.
        AdManager.Instance.requests.Clear();
        Game.Run("click StartButton GameStart");
        Assert.True(Game.Get<PeopleSelectChangeMaster>("PeopleSelectChangeMaster").ChangeEnd);
        Game.Run("frames 40");
        Assert.Equal("NineBall", Application.loadedLevelName);
        Assert.Equal("banner BOTTOM False", AdManager.Instance.requests[0]);
        // With one player, CPU mode is 1 and the game type is 0.
        Assert.Equal(1, PlayerPrefs.GetInt("People", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("CPUMode", 0));
        GameMaster gm = Game.Get<GameMaster>("GameMaster");
        Assert.True(gm.CPUModeFlg);
        Assert.Equal(0, gm.GameTypeNumber);
        Assert.Equal(4, Game.Get<NineBallRules>("NineBallRules").GameState);
    }

    [Fact]
    public void GameStartWhileTheButtonsAreOffDoesNothing()
    {
        Game.Start("title");
        Game.Get<NewTitleMaster>("TitleMaster").Switch = false;
        Game.Run("click StartButton GameStart", "click NineBallStartButton GameStart", "frames 40");
        Assert.Equal("title", Application.loadedLevelName);
        // People was never written, so the -1 default comes back.
        Assert.Equal(-1, PlayerPrefs.GetInt("People", -1));
    }

    [Fact]
    public void OlderStartHandlerWritesItsSelectorsChoices()
    {
        // With CPU mode 0, one right click each picks two players and design 1, and the older
        // NineBallStartButton handler saves both.
        Game.Start("title", ("CPUMode", 0), ("GameTypeNumber", 0));
        Game.Run("click PeopleSelectRight RightButton", "frames 1", "click DesignSelectRight RightButton", "frames 1",
            "click NineBallStartButton GameStart", "frames 40");
        Assert.Equal(2, PlayerPrefs.GetInt("People", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Design", 0));
        Assert.Equal("NineBall", Application.loadedLevelName);
        Assert.Equal(2, Game.Get<GameMaster>("GameMaster").PlayerNumberPeople);
    }
}
