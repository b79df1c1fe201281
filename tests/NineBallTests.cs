/*
 * Plays two-player nine-ball scenarios with injected contacts. Match starts the scene on fresh
 * prefs and waits until player 1 may shoot. Judged waits for the last shot's ruling and for the
 * next shot to be allowed. Each test shoots with Game.ShootToward, sends hit and pocket events,
 * calls Judged and checks the current player, fouls, ball-in-hand placement or the result.
 */
using UnityEngine;
using Xunit;

public class NineBallTests
{
    static GameMaster gm;
    static NineBallRules rules;

    static void Match()
    {
        Game.Start("NineBall", ("GameTypeNumber", 0), ("People", 2), ("CPUMode", 0));
        gm = Game.Get<GameMaster>("GameMaster");
        rules = Game.Get<NineBallRules>("NineBallRules");
        Assert.True(Game.Until(() => gm.ShotFlg && rules.GameState == 1 && !rules.ProductionFlg));
    }

    /// <summary>Waits for the judgement of the last shot and for the next shot to be allowed.</summary>
    static void Judged()
    {
        // Waiting at most 10 frames for ShotFlg to drop proves the shot began, so the next wait
        // cannot pass on the state from before it.
        Assert.True(Game.Until(() => !gm.ShotFlg, 10));
        // States 0, 1 and 3 all count as settled. The foul cases end in 0 with ball in hand.
        Assert.True(Game.Until(() => rules.JudgmentStopFlg && gm.ShotFlg && !rules.ProductionFlg && (rules.GameState == 1 || rules.GameState == 0 || rules.GameState == 3)));
        Game.Frames(5);
    }

    [Fact]
    public void LegalShotThatPocketsABallContinues()
    {
        Match();
        GameObject one = Scene.Named("Ball1");
        Game.ShootToward(one.transform.position);
        Assert.Equal(1, gm.BallTouchManager.ShotNumber);
        // Right after the default-length drag, the cue ball moves faster than 100.
        Assert.True(Scene.Named("Ball0").rigidbody.velocity.magnitude > 100);
        Game.Run("hit Ball0 Ball1", "pocket Ball1 Hole4");
        Judged();
        Assert.Equal(1, gm.CurrentPlayer);
        Assert.Equal(1, rules.GameState);
        // Once the 1 is down, entry 1 of the live list is Ball2.
        Assert.Equal("Ball2", gm.LifeObj[1].name);
        Assert.True(Scene.Named("Ball0").rigidbody.velocity.magnitude < 16.5f);
    }

    [Fact]
    public void LegalMissWithACushionChangesPlayer()
    {
        Match();
        Game.ShootToward(Scene.Named("Ball1").transform.position, 120);
        Game.Run("hit Ball0 Ball1", "hit Ball1 WallTop");
        Judged();
        Assert.Equal(2, gm.CurrentPlayer);
        // All four foul counters are still zero after a legal miss.
        Assert.Equal(new[] { 0, 0, 0, 0 }, gm.FoulCount);
    }

    [Theory]
    [InlineData("pocket Ball0 Hole1")]            // scratch
    [InlineData("hit Ball0 Ball2")]               // first hit is not the lowest ball
    [InlineData("hit Ball0 Ball1")]               // no cushion after the hit
    public void FoulGivesTheNextPlayerBallInHand(string contact)
    {
        Match();
        Game.ShootToward(Scene.Named("Ball1").transform.position, 120);
        Game.Run(contact);
        Judged();
        Assert.Equal(2, gm.CurrentPlayer);
        Assert.Equal(1, gm.FoulCount[0]);
        Assert.True(gm.WhiteBallDummy.activeSelf);
        Assert.False(Scene.Named("Ball0").activeSelf);
        // The next player drags the dummy to a free spot; the OK button appears and places it.
        Game.Drag(360, 400, 400, 300);
        Game.Frames(2);
        Assert.True(gm.OKButton_SpriteMaster.activeSelf);
        float alpha = Game.Get<tk2dSprite>("CursorAch.MySprite").color.a;
        Game.Frames(3);
        Assert.NotEqual(alpha, Game.Get<tk2dSprite>("CursorAch.MySprite").color.a);
        Game.Run("click OKButton BallReInstallationButtonOn", "frames 2");
        Assert.True(Scene.Named("Ball0").activeSelf);
        // For this drag, the placed cue ball lands exactly at (40, 7, -461).
        Assert.Equal(new Vector3(40, 7, -461), Scene.Named("Ball0").transform.position);
        Assert.Equal(1, rules.GameState);
    }

    [Fact]
    public void PlacementOnABallKeepsTheOkButtonHidden()
    {
        Match();
        Game.ShootToward(Scene.Named("Ball1").transform.position, 120);
        Game.Run("pocket Ball0 Hole1");
        Judged();
        Vector3 one = Scene.Named("Ball1").transform.position;
        // The dummy is set straight onto the 1, with no drag.
        gm.WhiteBallDummy.transform.position = new Vector3(one.x, 7, one.z);
        Game.Frames(3);
        Assert.False(gm.dummyHit.InstallationOkFlg);
        Assert.False(gm.OKButton_SpriteMaster.activeSelf);
    }

    [Fact]
    public void ThirdFoulInARowEliminatesThePlayer()
    {
        Match();
        // Players alternate, so player 1 scratches in rounds 0, 2 and 4, making the fifth scratch
        // his third in a row.
        for (int foul = 0; foul < 5; foul++)
        {
            if (foul > 0)
            {
                Game.Drag(360, 400, 380, 350);
                Game.Frames(2);
                Game.Run("click OKButton BallReInstallationButtonOn", "frames 2");
                Assert.True(Game.Until(() => gm.ShotFlg));
            }
            Game.ShootToward(Scene.Named("Ball1").transform.position, 120);
            Game.Run("pocket Ball0 Hole1");
            // The last scratch skips Judged, which waits for a next shot; the game ends in state 3
            // instead.
            if (foul < 4) Judged();
        }
        Assert.True(Game.Until(() => rules.GameState == 3));
        Assert.Equal(3, gm.FoulCount[0]);
        Assert.True(rules.Penalty[0]);
        NineBallResultMaster result = Game.Get<NineBallResultMaster>("NineBallResultMaster");
        Assert.True(Game.Until(() => result.WinPlayer >= 0));
        Assert.Equal(1, result.WinPlayer);
        // Index 1 is player 2, whose Winner2P banner shows.
        Assert.True(Scene.Named("Winner2P").activeInHierarchy);
        Assert.False(Scene.Named("Winner1P").activeInHierarchy);
    }

    [Fact]
    public void NineOnALegalShotWinsAndTheResultLeavesForTheTitle()
    {
        Match();
        Game.ShootToward(Scene.Named("Ball1").transform.position);
        Game.Run("hit Ball0 Ball1", "pocket Ball9 Hole4");
        NineBallResultMaster result = Game.Get<NineBallResultMaster>("NineBallResultMaster");
        Assert.True(Game.Until(() => result.WinPlayer >= 0));
        Assert.Equal(0, result.WinPlayer);
        // The win adds one rack to player 1's count.
        Assert.Equal(1, gm.RackCount[0]);
        Game.Run("click ResultTitleButton TitleButton", "frames 40");
        Assert.Equal("title", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(false)]     // scratch: the spot is free
    [InlineData(true)]      // the cue ball stops on the spot: the nine goes behind it and the rack
    public void NinePocketedOnAFoulIsRespottedOnceTheProbeSettles(bool cueOnSpot)
    {
        Match();
        Game.ShootToward(Scene.Named("Ball1").transform.position, 120);
        // With cueOnSpot false: a legal hit, the 9 down and a scratch. With it true: a first hit
        // on the 2 is the foul, and the cue ball stays on the table.
        Game.Run(cueOnSpot ? "hit Ball0 Ball2" : "hit Ball0 Ball1", "pocket Ball9 Hole4", cueOnSpot ? "frames 1" : "pocket Ball0 Hole1");
        GameObject cue = Scene.Named("Ball0");
        if (cueOnSpot)
        {
            cue.rigidbody.velocity = Vector3.zero;
            // The cue ball is set 16 short of and 10 beside the free spot at (0, 20, 396).
            cue.transform.position = new Vector3(10, 20, 380);
            // A ball further up the line keeps the probe moving for more than one 0.8 s check.
            Scene.Named("Ball2").transform.position = new Vector3(0, 20, 590);
        }
        // When the collider appears, the 9 is not yet alive, so respotting waits on it.
        Assert.True(Game.Until(() => rules.GameState == 0 && Scene.Named("BallCollider").activeSelf));
        Assert.False(gm.BallManager[9].LifeFlg);
        Assert.True(Game.Until(() => gm.BallManager[9].LifeFlg, 240));
        Vector3 nine = Scene.Named("Ball9").transform.position;
        if (!cueOnSpot) Assert.Equal(new Vector3(0, 20, 396), nine);
        for (int i = 0; i < 9 && cueOnSpot; i++)
            Assert.True(Vector3.Distance(nine, gm.BallObj[i].transform.position) >= 50);
        Assert.True(rules.BallGroundOKFlg);
        // The next player scratches with the nine as well: it is respotted again.
        Assert.True(Game.Until(() => gm.ShotFlg && gm.WhiteBallDummy.activeSelf));
        Game.Drag(360, 400, 380, 350);
        Game.Frames(2);
        Game.Run("click OKButton BallReInstallationButtonOn", "frames 2");
        Assert.True(Game.Until(() => gm.ShotFlg && rules.GameState == 1));
        Game.ShootToward(Scene.Named("Ball1").transform.position, 120);
        // Player 2 scratches and pockets the 9 too.
        Game.Run("pocket Ball9 Hole4", "pocket Ball0 Hole1");
        Assert.True(Game.Until(() => rules.GameState == 0 && Scene.Named("BallCollider").activeSelf));
        Assert.True(Game.Until(() => gm.BallManager[9].LifeFlg, 240));
    }
}
