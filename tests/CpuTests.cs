/*
 * Checks the nine-ball CPU opponent. CpuTurn starts a one-player match with CPU mode on. It makes
 * player 1 take a legal miss (1 hit, then a cushion) so the turn passes to player 2, the CPU, and
 * only then runs the optional arrange step. Balls moved there are in place before the CPU shoots.
 * The static game master, rules and ray scan are read by each test afterwards, and the CPU's shot
 * shows as ShotNumber reaching 2.
 */
using UnityEngine;
using Xunit;

public class CpuTests
{
    static GameMaster gm;
    static NineBallRules rules;
    static RayScan scan;

    /// <summary>Against the CPU: player 1 misses legally, and the turn passes to the CPU.</summary>
    static void CpuTurn(System.Action arrange = null)
    {
        Game.Start("NineBall", ("GameTypeNumber", 0), ("People", 1), ("CPUMode", 1));
        gm = Game.Get<GameMaster>("GameMaster");
        rules = Game.Get<NineBallRules>("NineBallRules");
        scan = Game.Get<RayScan>("RayScan");
        Assert.True(Game.Until(() => gm.ShotFlg && rules.GameState == 1 && !rules.ProductionFlg));
        // A fixed cue position makes the human miss the same on every run.
        Scene.Named("Ball0").transform.position = new Vector3(0, 20, -361);
        Game.ShootToward(Scene.Named("Ball1").transform.position, 110);
        Game.Run("hit Ball0 Ball1", "hit Ball1 WallTop");
        Assert.True(Game.Until(() => gm.CurrentPlayer == 2));
        arrange?.Invoke();
    }

    [Fact]
    public void CpuShootsOnItsTurnLikeATouchShot()
    {
        CpuTurn();
        Game.Frames(1);
        Assert.True(Game.Get<NineBall_AI>("NineBall_AI").enabled);
        // The touch manager object is inactive during the CPU's turn.
        Assert.False(Scene.Named("BallTouchManager").activeSelf);
        Assert.True(Game.Until(() => gm.BallTouchManager.ShotNumber == 2));
        Vector3 cue = Scene.Named("Ball0").transform.position, one = Scene.Named("Ball1").transform.position;
        Game.Frames(2);
        Assert.False(gm.BallTouchManager.RealLaunchTiming);
        Assert.False(rules.JudgmentStopFlg);
        // Aimed at the ghost ball that sends the 1 to a pocket, not at the 1's centre.
        Vector3 v = Scene.Named("Ball0").rigidbody.velocity.normalized;
        // A cosine under 0.9995 means more than about 1.8 degrees off the line to the 1's centre.
        Assert.True(Vector3.Dot(v, (one - cue).normalized) < 0.9995f);
        Assert.Contains(gm.HoleAnchor, h =>
        {
            Vector3 toPocket = h.transform.position - one;
            toPocket.y = 0;
            // The aim point is 50 units behind the 1 on the side away from the pocket. For
            // example, with the 1 at z 200 and the pocket straight ahead along +z, it is z 150.
            Vector3 aim = one - toPocket.normalized * 50 - cue;
            aim.y = 0;
            return Vector3.Dot(v, aim.normalized) > 0.9999f;
        });
        // The CPU's miss is judged like any other: a foul gives player 1 ball in hand.
        Assert.True(Game.Until(() => gm.CurrentPlayer == 1 && rules.GameState == 0));
        // FoulCount index 1 is player 2, the CPU.
        Assert.Equal(1, gm.FoulCount[1]);
    }

    [Fact]
    public void ClearLineIsShotStraightAndABlockedOneBySearchingARoute()
    {
        CpuTurn(() =>
        {
            Scene.Named("Ball0").transform.position = new Vector3(0, 20, -100);
            Scene.Named("Ball1").transform.position = new Vector3(0, 20, 200);
        });
        Assert.True(Game.Until(() => gm.BallTouchManager.ShotNumber == 2));
        // With a clear line there is no obstacle and no route search.
        Assert.False(scan.Obstacle);
        Assert.False(scan.SearchComplete);

        CpuTurn(() =>
        {
            Scene.Named("Ball0").transform.position = new Vector3(0, 20, -100);
            Scene.Named("Ball1").transform.position = new Vector3(0, 20, 200);
            // The 2 sits midway on the cue-to-1 line and blocks it, so the search is given 1500
            // frames.
            Scene.Named("Ball2").transform.position = new Vector3(0, 20, 50);
        });
        Assert.True(Game.Until(() => gm.BallTouchManager.ShotNumber == 2, 1500));
        Assert.True(scan.Obstacle);
        Assert.True(scan.SearchComplete);
        // Around the 2 by the cushions: neither into it nor straight away from the 1.
        Assert.InRange(Vector3.Dot(Scene.Named("Ball0").rigidbody.velocity.normalized, Vector3.forward), -0.99f, 0.99f);

        // Hemmed in by the 4, 5, 6 and 9: no route is kept that runs into one of them.
        int[] x = { -145, -261, -43, 246, -122, -209, -219, 251, 122, -218 }, z = { 608, -100, -188, 311, 379, 435, 163, -239, 388, 516 };
        // The array index is the ball number, so the cue ball goes to (-145, 20, 608).
        CpuTurn(() => { for (int b = 0; b < 10; b++) Scene.Named("Ball" + b).transform.position = new Vector3(x[b], 20, z[b]); });
        Assert.True(Game.Until(() => gm.BallTouchManager.ShotNumber == 2, 1500));
        Assert.True(scan.Obstacle && scan.SearchComplete);
        // An empty ForwardVec means every candidate route was dropped.
        Assert.Empty(scan.ForwardVec);
    }

    [Fact]
    public void CpuPlacesTheCueBallAfterTheHumansFoul()
    {
        Game.Start("NineBall", ("GameTypeNumber", 0), ("People", 1), ("CPUMode", 1));
        gm = Game.Get<GameMaster>("GameMaster");
        rules = Game.Get<NineBallRules>("NineBallRules");
        Assert.True(Game.Until(() => gm.ShotFlg && rules.GameState == 1 && !rules.ProductionFlg));
        Game.ShootToward(Scene.Named("Ball1").transform.position, 110);
        Game.Run("pocket Ball0 Hole1");
        // The human's scratch on the first shot brings out the placement dummy for the CPU.
        Assert.True(Game.Until(() => gm.WhiteBallDummy.activeSelf));
        Assert.Equal(2, gm.CurrentPlayer);
        // Spots in line behind the 1 and the 9 rank above those the random search finds.
        Assert.True(Game.Until(() => gm.BallSetPoint_Point4.Count > 0, 300));
        Assert.True(Game.Until(() => Scene.Named("Ball0").activeSelf, 600));
        Assert.Equal(1, rules.GameState);
        Vector3 placed = Scene.Named("Ball0").transform.position;
        // The CPU places the cue ball within 1 unit of x 0 and below z 300.
        Assert.True(Mathf.Abs(placed.x) < 1 && placed.z < 300);
        foreach (int i in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 })
            Assert.True(Vector3.Distance(placed, Scene.Named("Ball" + i).transform.position) > 50);
        Assert.True(Game.Until(() => gm.BallTouchManager.ShotNumber == 2));
    }
}
