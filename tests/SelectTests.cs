/*
 * Drives the stage select scene through the Game and Scene helpers and checks its pages, popups,
 * locks and saved data. Visit either starts the scene with IsFirst set to 1, which keeps help
 * shut, or restarts it. It then stores the ChallengeSelectManager in the shared static manager and
 * lets two frames pass. Tests write clear flags into SaveLoad.data between visits. The scroll
 * strip's x position gives the shown page, at -720 per page.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
    /// <summary>
    /// Shared by all tests and replaced by each Visit, so read it only after the latest visit.
    /// </summary>
    static ChallengeSelectManager manager;

    static void Visit(bool fresh = true)
    {
        if (fresh) Game.Start("Select", ("IsFirst", 1));
        else Game.Restart("Select");
        manager = Game.Get<ChallengeSelectManager>("ChallengeSelectManager");
        Game.Frames(2);
    }

    static bool Popup => Scene.Named("Popup").activeSelf;

    [Fact]
    public void SelectingAStageOpensItsPopupAndYesLoadsTheChallenge()
    {
        Visit();
        Game.Run("click Stage3 StageGo", "frames 40");
        Assert.True(Popup);
        Assert.Equal("stage_2", Game.Get<tk2dSprite>("PopupStageSprite").spriteName);
        // Stage3 becomes array index 2 and stage number 3; the popup sprite stage_2 and the
        // StageNo pref checked below both use the index.
        Assert.Equal(2, SaveLoad.data.tempData.selectedArrayNum);
        Assert.Equal(3, SaveLoad.data.tempData.selectedStage);
        // With the popup open, the next arrow is refused, so after No closes it the strip is still
        // at x 0.
        Game.Run("click NextArrow NextStageArrow", "click NoButton NoButtonDown", "frames 40");
        Assert.False(Popup);
        Assert.Equal(0, Scene.Named("ScrollStrip").transform.position.x, 1);
        Game.Run("click Stage3 StageGo", "frames 40", "click YesButton YesButtonDown", "frames 40");
        Assert.Equal("challenge", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("StageNo", -1));
    }

    [Fact]
    public void ArrowsMoveByOneOrFiveAndGreyAtTheEnds()
    {
        Visit();
        Assert.False(Game.Get<tk2dButton>("BackArrow").enabled);
        Assert.Equal(0.5f, Game.Get<tk2dSprite>("BackSkipArrow").color.a);
        Game.Run("click NextArrow NextStageArrow", "frames 60");
        Assert.Equal(-720, Scene.Named("ScrollStrip").transform.position.x, 1);
        Assert.Equal("level_no_02", manager.NumSpriteSingle.spriteName);
        // Skip moves five pages but stops at the last one: page 1 goes to 6, then to 8 instead of
        // 11, which disables the skip arrow; one back skip then lands on page 3.
        Game.Run("click NextSkipArrow NextStageArrowSkip", "frames 60", "click NextSkipArrow NextStageArrowSkip", "frames 60");
        Assert.Equal(-720 * 8, Scene.Named("ScrollStrip").transform.position.x, 1);
        Assert.False(Game.Get<tk2dButton>("NextSkipArrow").enabled);
        Game.Run("click BackSkipArrow BackStageArrowSkip", "frames 60");
        Assert.Equal(-720 * 3, Scene.Named("ScrollStrip").transform.position.x, 1);
        Game.Run("click BackButton BackButtonDown", "frames 40");
        Assert.Equal("title", Application.loadedLevelName);
        // Leaving for the title stores the current page, 3, in NowLevelNumber.
        Assert.Equal(3, PlayerPrefs.GetInt("NowLevelNumber", -1));
    }

    [Fact]
    public void FirstVisitOpensHelpAndOpenWindowsRefuseInput()
    {
        // Started without IsFirst, so help opens by itself and blocks stage and arrow clicks until
        // it is closed.
        Game.Start("Select");
        Game.Frames(2);
        Assert.True(Scene.Named("Help").activeSelf);
        Game.Run("click Stage1 StageGo", "click NextArrow NextStageArrow", "frames 40");
        Assert.False(Scene.Named("Popup").activeSelf);
        Assert.Equal(0, Scene.Named("ScrollStrip").transform.position.x, 1);
        Game.Run("click HelpCloseButton HelpClose", "frames 2", "click Stage1 StageGo", "frames 40");
        Assert.True(Scene.Named("Popup").activeSelf);
        // Help was closed once, so the restart keeps it shut.
        Game.Restart("Select");
        Game.Frames(2);
        Assert.False(Scene.Named("Help").activeSelf);
    }

    [Fact]
    public void LockedAreaRefusesItsStagesAndSaysHowManyClearsAreMissing()
    {
        Visit();
        // Two clears out of the six the next area needs, so the dialog reports 6 - 2 = 4 missing.
        SaveLoad.data.stageData.stageClearFlag[0] = true;
        SaveLoad.data.stageData.stageClearFlag[4] = true;
        Game.Run("click NextArrow NextStageArrow", "frames 60", "click Stage10 StageGo", "frames 20");
        Assert.False(Popup);
        Assert.True(Scene.Named("Lock1").activeSelf);
        Game.Run("click Lock1 RockButtonDown", "frames 5");
        Assert.True(Scene.Named("Dialog").activeSelf);
        Assert.Contains("残り4ステージ", Game.Get<TextMesh>("DialogText").text);
        // The open dialog blocks the arrows, so the back click leaves the strip at -720.
        Game.Run("click BackArrow BackStageArrow", "frames 30");
        Assert.Equal(-720, Scene.Named("ScrollStrip").transform.position.x, 1);
        Game.Run("click DialogOKButton DialogClose", "frames 2");
        Assert.False(Scene.Named("Dialog").activeSelf);
    }

    [Fact]
    public void SixClearsOpenTheNextAreaOnceAndItStaysOpen()
    {
        Visit();
        // Stages 0 to 4 give five clears, one short of six, so the restart shows no dialog and
        // Lock1 stays.
        for (int stage = 0; stage < 5; stage++) SaveLoad.data.stageData.stageClearFlag[stage] = true;
        SaveLoad.Save();
        Visit(false);
        Game.Frames(200);
        Assert.False(Scene.Named("Dialog").activeSelf);
        Assert.True(Scene.Named("Lock1").activeSelf);

        // The sixth clear makes clearCnt 6; the restart scrolls to the new area, removes Lock1,
        // announces area 2 and sets areaReleaseFlag[1].
        SaveLoad.data.stageData.stageClearFlag[5] = true;
        SaveLoad.Save();
        Visit(false);
        Assert.Equal(6, manager.challengeList[0].clearCnt);
        Game.Frames(200);
        Assert.Equal(-720, Scene.Named("ScrollStrip").transform.position.x, 1);
        Assert.False(Scene.Named("Lock1").activeSelf);
        Assert.Contains("エリア2", Game.Get<TextMesh>("DialogText").text);
        Assert.True(SaveLoad.data.stageData.areaReleaseFlag[1]);

        // With the release flag set, a third visit shows no announcement and Stage10 stays usable.
        Visit(false);
        Game.Frames(200);
        Assert.False(Scene.Named("Dialog").activeSelf);
        Assert.False(Scene.Named("Lock1").activeSelf);
        Assert.True(Game.Get<tk2dButton>("Stage10").enabled);
    }

    [Fact]
    public void LastAreaAnnouncesNothingAndDebugButtonsReleaseAndReset()
    {
        Visit();
        // Stages 72 to 80 are nine clears, yet challengeList[8] stays locked.
        for (int stage = 72; stage < 81; stage++) SaveLoad.data.stageData.stageClearFlag[stage] = true;
        Assert.False(manager.challengeList[8].isUnlock);
        // Release-all reloads Select without Lock8; init-all then relocks Lock1, clears the clear
        // flags and reopens help.
        Game.Run("click DebugButton DebugOpen", "click ReleaseAreaAllButton ReleaseAreaAll", "frames 40");
        Assert.Equal("Select", Application.loadedLevelName);
        Assert.False(Scene.Named("Lock8").activeSelf);
        Game.Run("click DebugButton DebugOpen", "click InitAreaAllButton InitAreaAll", "frames 40");
        Assert.True(Scene.Named("Lock1").activeSelf);
        Assert.False(SaveLoad.data.stageData.stageClearFlag[72]);
        Assert.True(Scene.Named("Help").activeSelf);
    }
}
