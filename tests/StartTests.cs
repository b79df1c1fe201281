/*
 * Checks that a second FadeManager.LoadLevel, called while the first fade runs, has no effect: the
 * game reaches Select, its manager exists and the menu music plays.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SceneChangeThroughFadeManagerReachesTheNewScene()
    {
        Game.Start("title");
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select", 0.2f);
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("title", 0.2f);
        Game.Frames(20);
        Assert.Equal("Select", Application.loadedLevelName);
        Assert.NotNull(Game.Get<ChallengeSelectManager>("ChallengeSelectManager"));
        Assert.Equal("Billiards9_BGM_Menu_0", SingletonMonoBehaviour<AudioManager>.Instance.bgmClipName);
    }
}
