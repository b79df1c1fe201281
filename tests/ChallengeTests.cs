/*
 * Drives challenge mode through the host. Play starts or restarts the select scene, picks a stage,
 * taps past the rule window and waits until a shot is accepted. It stores the scene's production,
 * rules and master components in static fields, which Shot and Result then read. Shot fires one
 * touch shot at the first red ball, feeds contact and pocket events and waits until the shot is
 * judged. Result waits for the result window and checks the final state: 5 where a clear is saved,
 * 6 where it is not.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    /// <summary>
    /// Shared by Play, Shot and Result. Play reassigns all three, so Shot and Result are meaningful
    /// only after a Play in the same test.
    /// </summary>
    static ChallengeProduction production;
    static ChallengeRules rules;
    static ChallengeMaster master;

    /// <summary>Chooses the stage on the select screen, taps the rule window away, waits for play.</summary>
    static void Play(int stage, bool fresh = true)
    {
        // A fresh start wipes PlayerPrefs and sets IsFirst to 1. A restart reloads the saved data,
        // so clears from earlier plays survive.
        if (fresh) Game.Start("Select", ("IsFirst", 1));
        else Game.Restart("Select");
        Game.Frames(2);
        // Each click is followed by 40 frames, giving the scene time to change before the next
        // command and the level check.
        Game.Run("click Stage" + stage + " StageGo", "frames 40", "click YesButton YesButtonDown", "frames 40");
        Assert.Equal("challenge", Application.loadedLevelName);
        production = Game.Get<ChallengeProduction>("GameMaster");
        rules = Game.Get<ChallengeRules>("ChallengeRules");
        master = Game.Get<ChallengeMaster>("ChallengeMaster");
        // The tap is sent only at GameState 2. GameState 4 with ShotFlg set is the point where a
        // touch shot is accepted.
        Assert.True(Game.Until(() => production.GameState == 2));
        Game.Run("press", "frames 1", "release");
        Assert.True(Game.Until(() => production.GameState == 4 && master.ShotFlg));
    }

    /// <summary>A shot at the first red ball, then what the host reports, until the balls rest.</summary>
    static void Shot(params string[] events)
    {
        // The count is read before the drag, so the assert proves the drag registered as exactly
        // one shot, not none or two.
        int shots = master.BallTouchManager.ShotNumber;
        // The cue ball here is WhiteBall. ShootToward drags 180 screen units from it, away from
        // the target.
        Game.ShootToward(Scene.Named("RedBall#1").transform.position, 180, "WhiteBall");
        Assert.Equal(shots + 1, master.BallTouchManager.ShotNumber);
        Game.Run(events);
        // Stops either at a result state (5 or above) or once the shot is judged and another is
        // allowed, so a retry can shoot again at once.
        Assert.True(Game.Until(() => production.GameState >= 5 || (master.ShotFlg && rules.JudgmentStopFlg)));
    }

    static void Result(int state)
    {
        // Waits up to 1200 frames for the result window before comparing the state.
        Assert.True(Game.Until(() => Scene.Named("ResultWindowUI").activeSelf));
        Assert.Equal(state, production.GameState);
    }

    [Fact]
    public void ClearedStageIsSavedNextPlaysTheNextStageAndTheClearCounts()
    {
        Play(1);
        // Stage 1 is judge type 0, which one pocketed red clears below.
        Assert.Equal(0, rules.JudgeType);
        Assert.True(Scene.Named("StageObj1").activeSelf);
        Assert.False(Scene.Named("StageObj2").activeSelf);
        // The rule window counts as gone if it is inactive or scaled to zero width.
        Assert.False(Scene.Named("RuleWindow").activeSelf && Scene.Named("RuleWindow").transform.localScale.x > 0);
        Shot("hit WhiteBall RedBall", "pocket RedBall Hole4");
        Result(5);
        // Index 0 is stage 1. The flag is already set when the result shows, before any button is
        // pressed.
        Assert.True(SaveLoad.data.stageData.stageClearFlag[0]);
        Game.Frames(200);
        // After 200 frames, the mission-clear text alpha is 1 to two decimals.
        Assert.Equal(1, Game.Get<tk2dSprite>("textMissionClear").color.a, 2);
        Game.Run("click buttonNext ChallengeNext", "frames 40");
        Assert.True(Scene.Named("StageObj2").activeSelf);
        // The next stage starts below state 4, so its intro runs again.
        Assert.True(Game.Get<ChallengeProduction>("GameMaster").GameState < 4);
        // Restart clears the in-memory save, so a clear count of 1 here proves the clear was
        // persisted.
        Game.Restart("Select");
        Game.Frames(2);
        Assert.Equal(1, Game.Get<ChallengeSelectManager>("ChallengeSelectManager").challengeList[0].clearCnt);
    }

    [Fact]
    public void NextIsGreyedAfterAnAreasLastStageWhileTheNextAreaIsLocked()
    {
        // Stage 9 ends an area, and with fresh save data the next area is still locked.
        Play(9);
        Shot("pocket RedBall#1 Hole4", "pocket RedBall#2 Hole4");
        Result(5);
        Game.Run("frames 200", "click buttonNext ChallengeNext", "frames 40");
        Assert.Equal("challenge", Application.loadedLevelName);
        // Clicking the disabled Next button leaves the scene loaded, and the selected stage stays
        // 9.
        Assert.False(Game.Get<tk2dButton>("buttonNext").enabled);
        Assert.Equal(9, SaveLoad.data.tempData.selectedStage);
    }

    [Fact]
    public void AtLeastAndExactCountsRetryWhileShotsAreLeft()
    {
        Play(1);
        // Lowering the limit to 2 after play starts makes the second miss the last shot.
        rules.MaxShotNumber = 2;
        Shot("hit WhiteBall RedBall");
        // A hit without a pocket leaves play at state 4 while shots remain.
        Assert.Equal(4, production.GameState);
        Assert.False(Game.Get<BallNumberUI>("BallNumberUI").BallSprite[1].activeSelf);
        Assert.True(Game.Get<BallNumberUI>("BallNumberUI").BallSprite[0].activeSelf);
        Shot("hit WhiteBall RedBall");
        Result(6);

        Play(2);
        // Stage 2 needs two reds: one pocket keeps it in play, the second clears it.
        Assert.Equal(1, rules.JudgeType);
        Shot("pocket RedBall#1 Hole4");
        Assert.Equal(4, production.GameState);
        Shot("pocket RedBall#2 Hole4");
        Result(5);
        Assert.True(SaveLoad.data.stageData.stageClearFlag[1]);

        // Enough reds pocketed, but another leaves the table: the shot fails.
        Play(2);
        // Moving a third red far off the table turns the two pockets into a failure with no clear
        // flag.
        Scene.Named("RedBall#3").transform.position = new Vector3(500, -400, 0);
        Shot("pocket RedBall#1 Hole4", "pocket RedBall#2 Hole4");
        Result(6);
        Assert.False(SaveLoad.data.stageData.stageClearFlag[1]);
    }

    [Fact]
    public void ChosenPocketClearsAndAnyOtherPocketFails()
    {
        Play(3);
        // Judge type 4 accepts only Hole5 in this stage.
        Assert.Equal(4, rules.JudgeType);
        Shot("pocket RedBall Hole5");
        Result(5);

        Play(3);
        Shot("pocket RedBall Hole4");
        Result(6);
    }

    [Fact]
    public void OrderedBallsClearInOrderAndFailOutOfOrder()
    {
        Play(4);
        // The effect's first anchor marks the ball due next, starting at RedBall#1.
        Assert.Equal(5, rules.JudgeType);
        OrederBallEffect effect = Game.Get<OrederBallEffect>("OrderEffect");
        Assert.Same(Scene.Named("RedBall#1"), effect.Anchor[0]);
        Shot("pocket RedBall#1 Hole4");
        Assert.Equal(4, production.GameState);
        // After the first pocket, the anchor moves on to RedBall#2 and marker 1 hides.
        Assert.Same(Scene.Named("RedBall#2"), effect.Anchor[0]);
        Assert.False(effect.Marker[1].activeSelf);
        Shot("pocket RedBall#2 Hole4");
        Result(5);

        Play(4);
        Shot("pocket RedBall#2 Hole4");
        Result(6);
    }

    [Fact]
    public void WhiteBallDownAndBlackBallTouchFailAtOnce()
    {
        Play(1);
        // Pocketing the cue ball fails the stage at once, even with shots left.
        Shot("pocket WhiteBall Hole1");
        Result(6);
        Assert.False(SaveLoad.data.stageData.stageClearFlag[0]);

        Play(5);
        Shot("hit BlackBall WhiteBall");
        Result(6);
    }

    [Fact]
    public void PauseFreezesPlayOnlyDuringPlay()
    {
        Play(1);
        // Shot directly rather than through Shot, so the ball is still rolling when Escape is
        // pressed.
        Game.ShootToward(Scene.Named("RedBall").transform.position, 180, "WhiteBall");
        Vector3 v = Scene.Named("WhiteBall").rigidbody.velocity;
        Game.Run("key Escape", "frames 2");
        Vector3 at = Scene.Named("WhiteBall").transform.position;
        Game.Frames(30);
        Assert.True(Scene.Named("PauseWindow").activeSelf);
        Assert.Equal(at, Scene.Named("WhiteBall").transform.position);
        Assert.False(Game.Get<tk2dButton>("PauseButton").enabled);
        Game.Run("key Escape", "frames 2");
        Assert.False(Scene.Named("PauseWindow").activeSelf);
        // Resumed speed is at least 90% of the speed before pausing, so motion survived the pause.
        Assert.True(Scene.Named("WhiteBall").rigidbody.velocity.magnitude > v.magnitude * 0.9f);
        Game.Frames(30);
        Assert.False(Scene.Named("PauseFade").activeSelf);
    }

    [Fact]
    public void TouchIsOffWhileTheShotTypePanelIsOpen()
    {
        Play(1);
        // Opening the shot type panel switches the touch manager off.
        Game.Run("click GyroButton MoveChange", "frames 2");
        Assert.False(Scene.Named("TouchManager").activeSelf);
        // The button is off while the panel is out; the panel goes back by itself.
        Game.Run("click GyroButton MoveChange", "frames 60");
        Assert.False(Scene.Named("TouchManager").activeSelf);
        Game.Frames(240);
        Assert.True(Scene.Named("TouchManager").activeSelf);
    }

    [Fact]
    public void RetryReloadsTheStageWithoutTheIntro()
    {
        Play(1);
        Shot("pocket WhiteBall Hole1");
        Result(6);
        // On the result screen the pausable group is off, and Escape opens no pause window.
        Assert.False(Scene.Named("Pausable").activeSelf);
        Game.Run("key Escape", "frames 60");
        Assert.False(Scene.Named("PauseWindow").activeSelf);
        Game.Run("click buttonRetry ChallengeAgain", "frames 40");
        // The retry reloads the scene, so the component is fetched again from the new scene.
        production = Game.Get<ChallengeProduction>("GameMaster");
        Assert.Equal("challenge", Application.loadedLevelName);
        // Play is ready at state 4 within 40 frames, and productionSkip reads false afterwards.
        Assert.Equal(4, production.GameState);
        Assert.False(SaveLoad.data.tempData.productionSkip);
    }
}
