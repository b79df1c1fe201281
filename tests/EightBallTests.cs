/*
 * Runs two-player eight-ball scenarios. Match starts the scene on fresh prefs and Ready waits
 * until a shot is allowed. Shot makes the current player shoot at the 1 and injects contacts and
 * drops. It then waits for the judgement and for either the next shot or state 3.
 * BreakDecidesGroups builds on these to reach a table where player 1 owns group 0 and player 2
 * owns group 1, which several tests start from.
 */
using UnityEngine;
using Xunit;

public class EightBallTests
{
    static GameMaster gm;
    static EightBallRules rules;
    /// <summary>
    /// TargetBallType holds one group per player, -1 while the table is open.
    /// </summary>
    static RealtimeNotLifeObjSearch groups;

    static void Match()
    {
        Game.Start("EightBall", ("GameTypeNumber", 1), ("People", 2), ("CPUMode", 0));
        gm = Game.Get<GameMaster>("GameMaster");
        rules = Game.Get<EightBallRules>("EightBallRules");
        groups = Game.Get<RealtimeNotLifeObjSearch>("RealtimeNotLifeObjSearch");
        Ready();
    }

    static void Ready() { Assert.True(Game.Until(() => gm.ShotFlg && rules.GameState == 1 && !rules.ProductionFlg)); }

    /// <summary>A shot by the current player, then the contacts and drops the host reports.</summary>
    static void Shot(params string[] events)
    {
        Game.ShootToward(Scene.Named("Ball1").transform.position, 120);
        Game.Run(events);
        // ShotFlg must drop within 10 frames, proving the shot started before the judgement wait
        // begins.
        Assert.True(Game.Until(() => !gm.ShotFlg, 10));
        // State 3 is accepted instead of a new shot, so a shot that ends the game also returns.
        Assert.True(Game.Until(() => rules.JudgmentStopFlg && ((gm.ShotFlg && !rules.ProductionFlg) || rules.GameState == 3)));
        Game.Frames(5);
    }

    /// <summary>The break pockets a low ball: player 1 takes the low group and goes on.</summary>
    static void BreakDecidesGroups()
    {
        Match();
        Assert.Equal(new[] { -1, -1 }, groups.TargetBallType);
        Shot("hit Ball0 Ball1", "pocket Ball3 Hole4");
        // Pocketing ball 3 gives player 1 group 0 and player 2 group 1.
        Assert.Equal(new[] { 0, 1 }, groups.TargetBallType);
        Assert.True(groups.SetEnd);
        Assert.False(rules.OpenTarget);
        Assert.Equal(1, gm.CurrentPlayer);
    }

    [Fact]
    public void OpenTablePocketDecidesTheGroupsAndTheShooterGoesOn()
    {
        BreakDecidesGroups();
        Game.Frames(1);
        EightBallButtonTiming timing = Game.Get<EightBallButtonTiming>("EightBallButtonTiming");
        Assert.True(timing.BreakingBallButton.enabled && timing.Pausebutton.enabled);
        Assert.True(Game.Get<MeshRenderer>("BallTarget1").enabled);
        Assert.Equal(Scene.Named("Ball1").transform.position, Scene.Named("BallTarget1").transform.position);
    }

    [Fact]
    public void GroupsGoToTheOtherPlayerWhenHeDecidesThem()
    {
        Match();
        Shot("hit Ball0 Ball1", "hit Ball1 WallTop");
        Assert.Equal(2, gm.CurrentPlayer);
        // The 9 drops first and the 4 a frame later. Player 2 gets the 9's group, 1, and keeps the
        // turn.
        Shot("hit Ball0 Ball2", "pocket Ball9 Hole4", "frames 1", "pocket Ball4 Hole5");
        Assert.Equal(new[] { 0, 1 }, groups.TargetBallType);
        Assert.Equal(2, gm.CurrentPlayer);
    }

    [Fact]
    public void PocketingOnlyTheOtherGroupPassesTheTurn()
    {
        BreakDecidesGroups();
        // Player 1, on group 0, pockets only the 9: the turn passes with no foul.
        Shot("hit Ball0 Ball2", "pocket Ball9 Hole4");
        Assert.Equal(2, gm.CurrentPlayer);
        Assert.Equal(0, gm.FoulCount[0]);
        // Only a high ball reaching a cushion is no foul either.
        Shot("hit Ball0 Ball10", "hit Ball10 WallTop");
        Assert.Equal(1, gm.CurrentPlayer);
        Assert.Equal(0, gm.FoulCount[1]);
    }

    [Fact]
    public void ScratchIsAFoulWithBallInHand()
    {
        BreakDecidesGroups();
        Shot("hit Ball0 Ball2", "pocket Ball0 Hole1");
        Assert.Equal(2, gm.CurrentPlayer);
        // FoulCount[0] is player 1.
        Assert.Equal(1, gm.FoulCount[0]);
        Assert.True(gm.WhiteBallDummy.activeSelf);
    }

    [Fact]
    public void EightOnAClearedGroupWinsAndTooEarlyLoses()
    {
        BreakDecidesGroups();
        // All seven group-0 balls go down in one shot, and player 1 keeps the turn.
        Shot("hit Ball0 Ball2", "pocket Ball2 Hole0", "pocket Ball4 Hole1", "pocket Ball5 Hole2", "pocket Ball6 Hole3", "pocket Ball7 Hole4", "pocket Ball1 Hole5");
        Assert.Equal(1, gm.CurrentPlayer);
        Shot("hit Ball0 Ball8", "pocket Ball8 Hole4");
        NineBallResultMaster result = Game.Get<NineBallResultMaster>("NineBallResultMaster");
        Assert.True(Game.Until(() => result.WinPlayer >= 0));
        // WinPlayer 0 is player 1, and touch input is off once the game is decided.
        Assert.Equal(0, result.WinPlayer);
        Assert.False(Game.Get<BallTouchManager>("BallTouchManager").enabled);

        BreakDecidesGroups();
        Shot("hit Ball0 Ball2", "pocket Ball8 Hole4");
        result = Game.Get<NineBallResultMaster>("NineBallResultMaster");
        Assert.True(Game.Until(() => result.WinPlayer >= 0));
        // The 8 pocketed while group balls remain gives the win to index 1, player 2.
        Assert.Equal(1, result.WinPlayer);
    }

    [Fact]
    public void EightOnTheBreakIsRespottedAndTheTurnPasses()
    {
        Match();
        Shot("hit Ball0 Ball1", "pocket Ball8 Hole4");
        // The 8 is alive again above the table, the turn passes and the table stays open.
        Assert.True(gm.BallManager[8].LifeFlg);
        Assert.True(Scene.Named("Ball8").transform.position.y > 0);
        Assert.Equal(2, gm.CurrentPlayer);
        Assert.Equal(new[] { -1, -1 }, groups.TargetBallType);
    }
}
