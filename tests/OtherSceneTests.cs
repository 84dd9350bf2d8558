// The swipe-steered 2D car and the level carousel, each reached with `load`.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks two scenes that are opened directly with the load command: the 2D car steered by swipes
/// and the level carousel. TurnZ reads the car's z rotation, which is 90 after an upward swipe and
/// 180 after a leftward one.
/// </summary>
public class OtherSceneTests : Game
{
    static float TurnZ => O("car2D").transform.rotation.eulerAngles.z;

    [Fact]
    public void SwipeCarIsPushedAlongItsFlagsAndASwipeTurnsAndNamesIt()
    {
        // Without any input the car has moved to positive x after 0.5 s. After an upward swipe,
        // its x velocity stays the same to 3 decimals while its y velocity rises, and the camera
        // stays on the car.
        Do("load swipeScene", "wait 0.5");
        Assert.True(X("car2D") > 0);
        Do("swipe 100 100 100 300");
        Assert.Equal("Swipe UP", Label("swipeTextBox"));
        Assert.Equal(90, TurnZ);
        var velocity = O("car2D").GetComponent<Rigidbody2D>().velocity;
        Do("wait 0.5");
        Assert.Equal(velocity.x, O("car2D").GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(O("car2D").GetComponent<Rigidbody2D>().velocity.y > velocity.y);
        Assert.Equal(O("car2D").transform.position, O("camera").transform.position);
    }

    [Fact]
    public void SwipeOnTheLockedAxisIsIgnoredUntilOneOnTheOtherAndShortOnesDoNothing()
    {
        // The downward swipe on the axis already in use and a 10-pixel sideways move are both
        // ignored, so the label and the turn still show the upward swipe.
        Do("load swipeScene", "wait 0.1", "swipe 100 100 100 300", "swipe 100 300 100 100", "swipe 100 100 110 100");
        Assert.Equal("Swipe UP", Label("swipeTextBox"));
        Assert.Equal(90, TurnZ);
        // The leftward swipe switches to the horizontal axis and is taken. The rightward swipe
        // that follows, on that same axis, is ignored.
        Do("swipe 300 100 100 100", "swipe 100 100 300 100");
        Assert.Equal("Swipe Left", Label("swipeTextBox"));
        Assert.Equal(180, TurnZ);
    }

    [Fact]
    public void LevelCarouselWalksThePanelsToBothEnds()
    {
        Do("load levelSelectionScene");
        Assert.False(Pressable("backBtn"));
        Do("click nextBtn", "wait 1");
        // The panels lie 3179 apart: the shown panel is at 0, earlier ones at -3179 and later ones
        // at 3179.
        Assert.Equal(new[] { -3179f, 0 }, new[] { X("level1"), X("level2") });
        Assert.True(Pressable("backBtn"));
        Assert.Equal(1, O("backBtn").GetComponent<Image>().color.a);
        Do("click nextBtn", "wait 1");
        Assert.Equal(0, X("level3"));
        Assert.False(Pressable("nextBtn"));
        Assert.Equal(0.5f, O("nextBtn").GetComponent<Image>().color.a);
        Do("click backBtn", "wait 1", "click backBtn", "wait 1");
        Assert.Equal(new[] { 0, 3179f, 3179f }, new[] { X("level1"), X("level2"), X("level3") });
        Assert.False(Pressable("backBtn"));
        Assert.True(Pressable("nextBtn"));
    }
}
