/*
 * Checks VoInput's gesture results by driving frames through SceneTest, which gives each test a
 * fresh scene and reset static state. Each test feeds scripted touches, mouse flags or keys frame
 * by frame and reads taps, holds, slides and flicks back from VoInput's getters after the frame
 * that should produce them. Touch positions are in screen pixels on the 1080 by 1920 screen
 * SceneTest sets up. Several tests run more than one scenario in sequence, so later steps inherit
 * the time and tap history of earlier ones.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class VoInputTests : SceneTest
{
    /// <summary>
    /// Two 0.05 s frames with finger 1, Began then Ended at one spot: a press of 0.1 s that never
    /// moves.
    /// </summary>
    void TapAt(float x, float y)
    {
        Frame(0.05f, Finger(1, TouchPhase.Began, x, y));
        Frame(0.05f, Finger(1, TouchPhase.Ended, x, y));
    }

    [Fact]
    public void ShortStillTouchIsOneTapWithItsFinger()
    {
        TapAt(540, 960);

        TouchArray taps = VoInput.GetTaps();
        Assert.Equal(1, taps.Count());
        Tap tap = (Tap)taps.Get(0);
        Assert.Equal(1, tap.count);
        // Tap positions are reported in screen pixels, not world units.
        Assert.Equal(new Vector2(540, 960), tap.pos);
        Assert.Equal(1, tap.touchID);
    }

    [Fact]
    public void TapRules()
    {
        // A second tap near the first, within DOUBLE_TAP_TIME, counts 2.
        TapAt(540, 960);
        // The second tap begins right after the first ended, 20 px off on each axis.
        TapAt(560, 980);
        Assert.Equal(2, ((Tap)VoInput.GetTaps().Get(0)).count);

        // A press that moves past TAP_DIST is no tap.
        Frame(0.05f, Finger(1, TouchPhase.Began, 540, 960));
        // The finger ends 160 px to the right of where it began.
        Frame(0.05f, Finger(1, TouchPhase.Ended, 700, 960));
        Assert.Equal(0, VoInput.GetTaps().Count());

        // Nor is one that lasts TAP_TIME.
        Frame(0.05f, Finger(1, TouchPhase.Began, 540, 960));
        // A 0.5 s frame keeps the press down long enough to stop being a tap.
        Frame(0.5f, Finger(1, TouchPhase.Stationary, 540, 960));
        Frame(0.05f, Finger(1, TouchPhase.Ended, 540, 960));
        Assert.Equal(0, VoInput.GetTaps().Count());
    }

    [Fact]
    public void StillTouchPastHoldTimeHolds()
    {
        Frame(0.1f, Finger(0, TouchPhase.Began, 540, 960));
        Assert.Equal(0, VoInput.GetHolds().Count());
        Frame(0.15f, Finger(0, TouchPhase.Stationary, 540, 960));

        Hold hold = (Hold)VoInput.GetHolds().Get(0);
        Assert.True(hold.firstHold);
        // 0.25 is the Began frame's 0.1 s plus the 0.15 s frame, so lifetime counts the frame the
        // touch began in.
        Assert.Equal(0.25f, hold.lifetime, 3);

        // Moving past HOLD_DIST ends the hold.
        Frame(0.1f, Finger(0, TouchPhase.Moved, 640, 960));
        // The 100 px move is taken as past HOLD_DIST.
        Assert.Equal(0, VoInput.GetHolds().Count());
    }

    [Fact]
    public void TouchSlidesFromStartToRelease()
    {
        Frame(0.05f, Finger(2, TouchPhase.Began, 540, 960));
        // A slide is reported in the same frame its touch begins.
        Assert.Equal(SlideState.Start, ((Slide)VoInput.GetSlides().Get(0)).state);
        Frame(0.05f, Finger(2, TouchPhase.Moved, 560, 900));
        Slide slide = (Slide)VoInput.GetSlides().Get(0);
        Assert.Equal(SlideState.Update, slide.state);
        Assert.Equal(new Vector2(560, 900), slide.curPos);
        Frame(0.05f, Finger(2, TouchPhase.Ended, 560, 900));
        Assert.Equal(SlideState.Release, ((Slide)VoInput.GetSlides().Get(0)).state);

        // A touch that vanishes from Input without Ended is released too.
        Frame(0.05f, Finger(3, TouchPhase.Began, 540, 960));
        // A frame with no touches at all: finger 3 simply disappears from Input.
        Frame(0.05f);
        // Only finger 3's released slide remains; finger 2's ended a frame earlier and is gone.
        Assert.Equal(1, VoInput.GetSlides().Count());
        Assert.Equal(SlideState.Release, ((Slide)VoInput.GetSlides().Get(0)).state);
    }

    [Fact]
    public void FastSwipeFlicksOnRelease()
    {
        Frame(0.05f, Finger(3, TouchPhase.Began, 200, 960));
        // 300 px per 0.05 s frame, which is not yet a flick while the finger is down.
        Frame(0.05f, Finger(3, TouchPhase.Moved, 500, 960));
        Assert.Equal(0, VoInput.GetFlicks().Count());
        Frame(0.05f, Finger(3, TouchPhase.Ended, 800, 960));

        Flick flick = (Flick)VoInput.GetFlicks().Get(0);
        Assert.True(flick.onRelease);
        Assert.Equal(3, flick.touchID);
        Assert.Equal(new Vector2(1, 0), flick.dir);
        // Consistent with 600 px over three frames of 0.05 s including the Began frame: 600 / 0.15
        // = 4000 px/s.
        Assert.Equal(4000f, flick.vector.x, 1);
        // A swipe that flicks is not also reported as a tap.
        Assert.Equal(0, VoInput.GetTaps().Count());
    }

    [Fact]
    public void FlickRules()
    {
        // A long fast drag flicks before release.
        Frame(0.05f, Finger(0, TouchPhase.Began, 100, 960));
        Frame(0.05f, Finger(0, TouchPhase.Moved, 300, 960));
        Frame(0.05f, Finger(0, TouchPhase.Moved, 600, 960));
        // 500 px in 0.15 s flicks while the finger is still down, so onRelease is false.
        Assert.False(((Flick)VoInput.GetFlicks().Get(0)).onRelease);
        Frame(0.05f, Finger(0, TouchPhase.Ended, 600, 960));

        // Reversing starts a new segment at the turning point, which flicks the other way.
        Frame(0.05f, Finger(1, TouchPhase.Began, 100, 960));
        Frame(0.05f, Finger(1, TouchPhase.Moved, 400, 960));
        Frame(0.05f, Finger(1, TouchPhase.Moved, 200, 960));
        // 200 px back from the turn is not yet enough to flick.
        Assert.Equal(0, VoInput.GetFlicks().Count());
        Frame(0.05f, Finger(1, TouchPhase.Moved, 50, 960));
        Flick flick = (Flick)VoInput.GetFlicks().Get(0);
        Assert.Equal(new Vector2(-1, 0), flick.dir);
        // The asserted start is (200, 960), the first sample after the turn, not 400 where the
        // finger turned.
        Assert.Equal(new Vector2(200, 960), flick.startPos);
        Frame(0.05f, Finger(1, TouchPhase.Ended, 50, 960));

        // The same drag, slowly, never flicks.
        int flicks = 0;
        foreach (Touch touch in new[] { Finger(2, TouchPhase.Began, 100, 960), Finger(2, TouchPhase.Moved, 300, 960), Finger(2, TouchPhase.Moved, 600, 960), Finger(2, TouchPhase.Ended, 600, 960) })
        {
            // With 1 s frames the same 200 to 300 px steps are far too slow to flick.
            Frame(1.0f, touch);
            flicks += VoInput.GetFlicks().Count();
        }
        Assert.Equal(0, flicks);
    }

    [Fact]
    public void ConsumedSlideSilencesItsTouchUntilItEnds()
    {
        Frame(0.05f, Finger(1, TouchPhase.Began, 540, 960));
        VoInput.Consume(VoInput.GetSlides().Get(0));
        Assert.Equal(0, VoInput.GetSlides().Count());

        Frame(0.05f, Finger(1, TouchPhase.Moved, 600, 960));
        Assert.Equal(0, VoInput.GetSlides().Count());
        Frame(0.05f, Finger(1, TouchPhase.Ended, 600, 960));
        // The released touch gives neither a slide nor a tap.
        Assert.Equal(0, VoInput.GetSlides().Count() + VoInput.GetTaps().Count());

        Frame(0.05f, Finger(1, TouchPhase.Began, 540, 960));
        // A new Began for the same finger id is reported again: consuming lasts only until the
        // touch ends.
        Assert.Equal(1, VoInput.GetSlides().Count());
    }

    [Fact]
    public void ConsumeAllAndTouchArrayConsume()
    {
        Frame(0.05f, Finger(1, TouchPhase.Began, 300, 960), Finger(2, TouchPhase.Began, 700, 960));
        TouchArray slides = VoInput.GetSlides();
        slides.Consume(slides.Get(0));
        // The array itself loses the consumed result, but that touch is reported again next frame.
        Assert.Equal(1, slides.Count());

        // TouchArray.Consume hides the one result; ConsumeAll hides the touches.
        Frame(0.05f, Finger(1, TouchPhase.Stationary, 300, 960), Finger(2, TouchPhase.Stationary, 700, 960));
        Assert.Equal(2, VoInput.GetSlides().Count());
        VoInput.ConsumeAll();
        Assert.Equal(0, VoInput.GetSlides().Count());
        Frame(0.05f, Finger(1, TouchPhase.Stationary, 300, 960), Finger(2, TouchPhase.Stationary, 700, 960));
        Assert.Equal(0, VoInput.GetSlides().Count());
    }

    [Fact]
    public void PressOnScreenEdgeReportsNothing()
    {
        // x = 20 is within the left edge, so the touch is ignored from its Began frame to its
        // release.
        Frame(0.05f, Finger(0, TouchPhase.Began, 20, 960));
        Assert.Equal(0, VoInput.GetSlides().Count());
        Frame(0.05f, Finger(0, TouchPhase.Ended, 20, 960));
        Assert.Equal(0, VoInput.GetSlides().Count() + VoInput.GetTaps().Count());
    }

    [Fact]
    public void MouseClickTapsOnlyInEditor()
    {
        Input.mouseButtonDown = true;
        Frame(0.05f);
        Input.mouseButtonUp = true;
        Frame(0.05f);
        // Outside editor mode the mouse makes no tap.
        Assert.Equal(0, VoInput.GetTaps().Count());

        Application.isEditor = true;
        Input.mouseButtonDown = true;
        Frame(0.05f);
        Input.mouseButtonUp = true;
        Frame(0.05f);
        Assert.Equal(1, VoInput.GetTaps().Count());
    }

    [Fact]
    public void DownArrowKeepsMouseGestureUntilUpArrow()
    {
        Application.isEditor = true;
        Input.mouseButtonDown = true;
        Frame(0.05f);
        // DownArrow is pressed while the mouse button is still held.
        Input.keyDown = KeyCode.DownArrow;
        Frame(0.05f);
        Input.mouseButtonUp = true;
        Frame(0.05f);
        Frame(0.05f);
        // The mouse was released two frames ago, yet its slide is still reported.
        Assert.Equal(1, VoInput.GetSlides().Count());

        Input.keyDown = KeyCode.UpArrow;
        Frame(0.05f);
        Frame(0.05f);
        Assert.Equal(0, VoInput.GetSlides().Count());
    }

    [Fact]
    public void DisabledReportsNothing()
    {
        VoInput.disabled = true;
        TapAt(540, 960);
        Assert.Equal(0, VoInput.GetTaps().Count() + VoInput.GetSlides().Count());
    }

    [Fact]
    public void WorldPosAndGizmosFollowTheCamera()
    {
        AndroidHelper.statusBarHeight = 96;
        // The stub camera maps 192 px to 1 unit, so x = (732 - 540) / 192 = 1; y = 864 - 960 = -96
        // px would be -0.5, but the expected 0 matches adding the 96 px status bar first. The z of
        // 1 comes from WorldPos, not the input.
        Vector3 world = VoInput.WorldPos(new Vector3(732, 864, 0));
        Assert.Equal(1f, world.x, 3);
        Assert.Equal(0f, world.y, 3);
        Assert.Equal(1f, world.z, 3);

        Frame(0.05f, Finger(0, TouchPhase.Began, 540, 864));
        TextWriter console = Console.Out;
        StringWriter drawn = new StringWriter();
        // The stub's gizmos print to Console.Out, so output is captured here and the console
        // restored straight after.
        Console.SetOut(drawn);
        scene.SendMessage("OnDrawGizmos");
        Console.SetOut(console);
        // A touch at y 864 draws at world (0, 0, 1), matching the WorldPos case above.
        Assert.Equal("gizmo wire cube at (0.00, 0.00, 1.00) size (0.50, 0.50, 0.50) color RGBA(1.000, 0.000, 0.000, 1.000)", drawn.ToString().Trim());
    }

    [Fact]
    public void ValidPosRefusesZeroAndEdges()
    {
        Assert.True(VoInput.ValidPos(new Vector2(540, 960)));
        // The zero vector, x at the full 1080 width, y of 0 and y beyond 1920 are all refused.
        Assert.False(VoInput.ValidPos(Vector2.zero));
        Assert.False(VoInput.ValidPos(new Vector2(1080, 960)));
        Assert.False(VoInput.ValidPos(new Vector2(540, 0)));
        Assert.False(VoInput.ValidPos(new Vector2(540, 2000)));
    }
}
