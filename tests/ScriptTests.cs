/*
 * Drives CMTransition and JavaScriptSetArabicText the way the example does, then checks what they
 * draw or write. xUnit builds a new ScriptTests for each test, so the constructor gives each test
 * a fresh GameObject with a CMTransition on a 320 by 200 screen, with half-second frames and a
 * four-second duration. Each test sets public fields and calls Start. Frames then pumps Update and
 * OnGUI and keeps a copy of each frame's GUI.draws for the assertions. Screen, Time and GUI.draws
 * are static, so they carry over between tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts joined as the example joins them; GUI.draws is shared, so the tests run one at a time in this class.
public class ScriptTests
{
    /// <summary>
    /// Once the transition destroys this object, it compares equal to null, which ends the loop in
    /// Frames.
    /// </summary>
    GameObject gameObject = new GameObject();
    CMTransition transition;

    public ScriptTests()
    {
        Screen.width = 320;
        Screen.height = 200;
        Time.deltaTime = 0.5f;
        transition = gameObject.AddComponent<CMTransition>();
        transition.customTexture = new Texture2D(64, 64) { name = "custom" };
        transition.fillTexture = new Texture2D(1, 1) { name = "fill" };
        // At 0.5 s per frame, DestroysTheObjectAfterTheDuration expects this duration to give 9
        // frames.
        transition.duration = 4;
    }

    // Update then OnGUI each frame until the transition ends; Start has already played the first 0.5 s.
    List<List<(Rect position, Texture image, float? alpha)>> Frames()
    {
        var frames = new List<List<(Rect position, Texture image, float? alpha)>>();
        // The cap of 100 frames keeps a transition that never ends from running the test forever.
        while (transition.enableTransition && gameObject != null && frames.Count < 100)
        {
            transition.Update();
            // Clearing before OnGUI leaves only this frame's draws. ToList copies them because the
            // shared list is refilled on the next frame.
            GUI.draws.Clear();
            transition.OnGUI();
            frames.Add(GUI.draws.ToList());
        }
        return frames;
    }

    [Theory]
    [InlineData(inOrOut.TransitionOut, 16, 64)]
    [InlineData(inOrOut.TransitionIn, 48, 0)]
    public void TiledTexturesGrowOutAndShrinkIn(inOrOut direction, float first, float full)
    {
        transition.transitionInOrOut = direction;
        transition.Start();
        var frames = Frames();
        // For TransitionOut, first is 16, which gives (48, 48, 16, 16), a square whose far corner
        // sits at 64, 64. By frame 6 the width is 64 when the transition goes out and 0 when it
        // comes in.
        Assert.Equal(new Rect(64 - first, 64 - first, first, first), frames[0][37].position);
        Assert.Equal(full, frames[6][0].position.width);
        Assert.All(frames[0], draw => Assert.Equal("custom", draw.image.name));
    }

    [Theory]
    [InlineData(true, inOrOut.TransitionOut, 240, 40, -20)]
    [InlineData(false, inOrOut.TransitionIn, 80, 0, 0)]
    public void OneTextureShrinksOutAndGrowsInWithFillAround(bool centered, inOrOut direction, float size, float x, float y)
    {
        transition.tiled = false;
        transition.centered = centered;
        transition.transitionInOrOut = direction;
        transition.Start();
        var draws = Frames()[0];
        // When centered, a 240 square sits at ((320 - 240) / 2, (200 - 240) / 2), which is (40,
        // -20). The fill draws start where it ends, at y 220 and x 280.
        Assert.Equal(("custom", new Rect(x, y, size, size)), (draws[0].image.name, draws[0].position));
        Assert.Equal(new[] { "fill", "fill", "fill", "fill" }, draws.Skip(1).Select(draw => draw.image.name));
        Assert.Equal(y + size, draws[2].position.y);
        Assert.Equal(x + size, draws[4].position.x);
    }

    [Theory]
    [InlineData(Transition.SwipeLeft, inOrOut.TransitionOut, true, 48, 384)]
    [InlineData(Transition.SwipeLeft, inOrOut.TransitionIn, false, 272, -64)]
    [InlineData(Transition.SwipeRight, inOrOut.TransitionOut, false, 272, -64)]
    [InlineData(Transition.SwipeRight, inOrOut.TransitionIn, true, 48, 384)]
    public void SwipesCrossTheScreenWithFillBehindTheEdge(Transition style, inOrOut direction, bool tiled, float first, float full)
    {
        transition.transitionStyle = style;
        transition.transitionInOrOut = direction;
        transition.tiled = tiled;
        transition.Start();
        var frames = Frames();
        foreach (var (draws, edge) in new[] { (frames[0], first), (frames[6], full) })
        {
            Rect fill = draws.Last().position;
            // For SwipeLeft going out, first 48 puts the fill at (112, 0, 322, 200), behind the
            // right edge. SwipeRight fills from 0 up to the edge and draws the texture one pixel
            // left of it.
            Assert.Equal(style == Transition.SwipeLeft ? new Rect(edge + 64, 0, 322, 200) : new Rect(0, 0, edge, 200), fill);
            Assert.Equal(style == Transition.SwipeLeft ? edge : edge - 1, draws[0].position.x);
            Assert.Equal(tiled ? 36 : 1, draws.Count(draw => draw.image.name == "custom"));
        }
    }

    [Theory]
    [InlineData(inOrOut.TransitionOut, 0.125f, 0.5f)]
    [InlineData(inOrOut.TransitionIn, 0.375f, 0)]
    public void FadeDrawsFillOverTheScreen(inOrOut direction, float first, float full)
    {
        transition.transitionStyle = Transition.Fade;
        transition.transitionInOrOut = direction;
        transition.Start();
        var frames = Frames();
        // Fade makes one full-screen fill draw. Its alpha goes from 0.125 to 0.5 when going out,
        // and from 0.375 to 0 when coming in.
        Assert.Equal(("fill", new Rect(0, 0, 320, 200), (float?)first), (frames[0].Single().image.name, frames[0][0].position, frames[0][0].alpha));
        Assert.Equal(full, frames[6].Single().alpha);
    }

    [Theory]
    [InlineData(4, 9)]
    [InlineData(0, 1)]
    public void DestroysTheObjectAfterTheDuration(float duration, int frames)
    {
        transition.duration = duration;
        transition.Start();
        // A zero duration still gives one frame, because Frames checks before calling the first
        // Update.
        Assert.Equal(frames, Frames().Count);
        Assert.True(gameObject == null);
    }

    [Fact]
    public void WithoutDestroyItStopsResetsAndPlaysAgain()
    {
        transition.destroyOnFinish = false;
        transition.Start();
        var first = Frames();
        Assert.False(gameObject == null);
        Assert.False(transition.enableTransition);
        transition.StartTransition();
        // StartTransition replays from the same first rectangle. After Enable, the next run is one
        // frame longer than the first.
        Assert.Equal(first[0][0].position, Frames()[0][0].position);
        transition.Enable();
        Assert.Equal(first.Count + 1, Frames().Count);
    }

    [Fact]
    public void StopHaltsAndResetStartsOver()
    {
        transition.Start();
        transition.Update();
        transition.StopTransition();
        transition.Update();
        GUI.draws.Clear();
        transition.OnGUI();
        // After StopTransition, OnGUI records nothing. Reset followed by Start begins again at
        // width 16.
        Assert.Empty(GUI.draws);
        transition.ResetTransition();
        transition.StartTransition();
        Assert.Equal(16, Frames()[0][0].position.width);
    }

    [Fact]
    public void ArabicTextIsShapedAndOrderedForTheGUIText()
    {
        GUIText guiText = gameObject.AddComponent<GUIText>();
        JavaScriptSetArabicText arabicText = gameObject.AddComponent<JavaScriptSetArabicText>();
        arabicText.text = "بسلام 2026";
        arabicText.Start();
        // The lam and alef come out as one form, the Arabic run is reversed, and 2026 keeps its
        // digit order but is moved to the front.
        Assert.Equal("2026 \uFEE1\uFEFC\uFEB4\uFE91", guiText.text);
    }
}
