/*
 * Turns Unity touches, and in the editor the mouse, into per-frame lists of slides, holds, flicks
 * and taps that game code reads and consumes. Update frees the four output pools, then drives one
 * Gesture per finger. Tick emits a Slide each frame and Holds while the finger stays still, and
 * End emits a Flick once motion is fast enough or a Tap on a short release. Callers read the pools
 * through shared TouchArray views from the Get methods. Consume silences both an output and the
 * gesture that produced it.
 */
using UnityEngine;

/// <summary>
/// Base of the four pooled output kinds: active marks a slot in use this frame, and consumed hides
/// it from TouchArray views.
/// </summary>
[System.Serializable] public class BaseInput
{
    public int touchID = 0; // Unique to each touch, works between being held.
    public bool consumed = false;
    public bool active = false;
}

public enum SlideState { Start, Update, Release }

/// <summary>
/// One per gesture per frame; startPos is the first touchdown point, while rootPos drifts and
/// survives direction-reversal resets as set up in Gesture.Tick.
/// </summary>
[System.Serializable] public class Slide : BaseInput
{
    public Vector2 curPos;
    public Vector2 prevPos;
    public Vector2 rootPos;
    public Vector2 startPos;
    public float lifetime;
    public bool moved;
    public bool flick;
    public SlideState state;
}

/// <summary>
/// lifetime is the time spent within HOLD_DIST of pos, not the age of the touch; firstHold stays
/// true until the finger has moved off an earlier full hold.
/// </summary>
[System.Serializable] public class Hold : BaseInput
{
    public Vector2 pos;
    public float lifetime;
    public bool hasMoved;
    public bool firstHold;
}

/// <summary>
/// vector is the segment's displacement divided by its lifetime, so it is in pixels per second;
/// onRelease tells a lift-off flick from one fired mid-drag.
/// </summary>
[System.Serializable] public class Flick : BaseInput
{
    public Vector2 vector;
    public Vector2 dir;
    public Vector2 startPos;
    public bool onRelease;
}

/// <summary>
/// count is 1 for a lone tap and grows by one for each tap that lands close in time and place to
/// the previous one.
/// </summary>
[System.Serializable] public class Tap : BaseInput
{
    public Vector2 pos;
    public int count;
}

//u can make one per custom gesture.
public sealed class VoInput : VoSingleton<VoInput>
{
    // If the player taps, this is how long is allowed. If > than this, is a hold.
    static float TAP_TIME = 0.5f;
    static float TAP_DIST = 0.04f; // Taps are only tiny little motions.
    /// <summary>
    /// A tap counts as a repeat when it comes within this many seconds of the last tap and within
    /// DOUBLE_TAP_DIST of the larger screen dimension from it.
    /// </summary>
    static float DOUBLE_TAP_TIME = 1f;
    static float DOUBLE_TAP_DIST = 0.08f;

    static float HOLD_TIME = 0.2f; // If the press doesn't move, and lasts this long -> is a hold.
    /// <summary>
    /// Fraction of the larger screen dimension a press may wander and still count as held; on a
    /// 1920 px screen that is 38.4 px.
    /// </summary>
    static float HOLD_DIST = 0.02f;
    /// <summary>
    /// Distance in inches from any screen edge within which a new touch is consumed at once.
    /// </summary>
    static float EDGE_BUFFER = 0.1f;


    /// <summary>
    /// Tracks one finger or fake mouse touch across frames. Slots are reused, so Reset and
    /// NewTouchFinish are where the per-touch fields get reinitialised.
    /// </summary>
    [System.Serializable] class Gesture
    {
        public bool active = false;
        public int touchID; //Unique to each touch, works between being held.
        public bool mouseControlled = false;
        public bool mouseKeepAround = false;

        // Techincally you have to "move" the finger before being able to flick.
        // When you "hold" the touch, even if we reset the startPos (to hold pos),
        // for flicks we want to use the first time you records touchdown-pos.
        public bool canFlick = false; 
		public bool hasMoved = false;
		public bool hasHeld = false;
        /// <summary>
        /// Set by NewTouchFinish and cleared after the first Tick, so only that Tick's slide is
        /// tagged Start.
        /// </summary>
        public bool isNew = false;

        public float lifetime = 0.0f; // Lasts for how long before finishing.
        /// <summary>
        /// Time spent within HOLD_DIST of holdPos; it is zeroed whenever the finger leaves that
        /// radius.
        /// </summary>
        public float holdTime = 0.0f; // Lasts for how long before finishing.
        
        public Vector2 startPos;
        public Vector2 prevPos;
        /// <summary>
        /// Anchor for the canFlick distance test; it trails the finger when the finger heads back
        /// toward it.
        /// </summary>
        public Vector2 rootPos;
        public Vector2 dir;

        public Vector2 holdPos; // For holding.

        /// <summary>
        /// saveStartPos and saveLifeTime are restarted only by NewTouchFinish, so they cover the
        /// whole touch across reversal resets, while saveCurPos holds the latest ticked position.
        /// </summary>
        public Vector2 saveStartPos;
        public Vector2 saveCurPos;
        public float saveLifeTime;

        /// <summary>
        /// Once set, Tick does nothing and End only does release bookkeeping, until the next
        /// NewTouchFinish clears it.
        /// </summary>
        public bool consumed = false;
    

        public void NewTouch(Touch t)
        {
		    touchID = t.fingerId;
            Reset(t.position);
            NewTouchFinish();
        }


        // Pretend like there is a touch with a negative touchID.
        public void FakeNewTouch()
        {
           // Negative IDs keep fake touches apart from real finger IDs and tell Update not to end
           // them for being absent from Input.touches.
           VoInput.I.numFakeTouches++;
           touchID = -VoInput.I.numFakeTouches;
           mouseControlled = true;
           mouseKeepAround = false;

           Reset(Input.mousePosition);
           NewTouchFinish();
        }
        
        public void NewTouchFinish()
        {
            // prevPos starts at startPos, so the first Tick sees zero movement.
            prevPos = startPos;
		    saveCurPos = startPos;
            saveStartPos = startPos;
		    saveLifeTime = 0.0f;
            isNew = true;
            consumed = false;


            // Don't allow pressing on the screen edges.
            if (Screen.dpi > 0.0f)
            {
                // Dividing pixels by dots per inch gives inches; e.g. 1920 px tall at 400 dpi is
                // 4.8 in, so presses with y at or below 40 px or at or above 1880 px are consumed.
                float height = Screen.height / Screen.dpi;
                float width = Screen.width / Screen.dpi;
                Vector2 dpiStartPos = startPos / Screen.dpi;
                if (dpiStartPos.y <= EDGE_BUFFER || dpiStartPos.y >= height - EDGE_BUFFER)
                {
                   consumed = true;
                }
                else if (dpiStartPos.x <= EDGE_BUFFER || dpiStartPos.x >= width - EDGE_BUFFER)
                {
                   consumed = true;
                }
            }

        }

        /// <summary>
        /// Restarts only the current segment; saveStartPos and saveLifeTime are left alone, which
        /// lets reversal resets keep the whole touch's tap timing.
        /// </summary>
        public void Reset(Vector2 curPos)
        {
            active = true;
            holdPos = curPos;   
            startPos = curPos;
        	rootPos = curPos;
        	canFlick = false;
        	hasMoved = false;
			hasHeld = false;
			lifetime = 0.0f;
			holdTime = 0.0f;
            dir = Vector2.zero;
        }

        /// <summary>
        /// Unless consumed, emits a Slide, then a Hold with an early return while the finger stays
        /// still. On release it stops after the hold check; otherwise it tracks direction and root
        /// drift before a mid-drag flick check through End(false).
        /// </summary>
        public void Tick(Vector2 curPos, bool released = false)
        {
            if (consumed) return;

            // Distances are compared as fractions of the larger screen dimension, so the
            // thresholds scale with resolution.
            float maxDim = Mathf.Max(Screen.width, Screen.height);
            Vector2 posDiff = curPos - prevPos;
            Vector2 curToRootDir = rootPos - curPos;
            Vector2 saveRootPos = rootPos;
            bool saveHasHeld = hasHeld;


            // Save these before we change them.
            saveCurPos = curPos;
            saveLifeTime += Time.deltaTime;

            // Every tick we get a new touch input slide.
            lifetime += Time.deltaTime;
            Slide slide = VoInput.AddTouch(VoInput.I.slides) as Slide;
            slide.touchID = touchID;
            slide.curPos = curPos;
            slide.prevPos = prevPos;
            slide.rootPos = rootPos;
            slide.startPos = saveStartPos;
            slide.lifetime = lifetime;
            slide.moved = hasMoved;
            slide.flick = DoesPassFlickThreshold();
            // Release wins over Start, so a touch that begins and ends in one frame yields a
            // single Release slide.
            slide.state = released ? SlideState.Release : isNew ? SlideState.Start : SlideState.Update;
            prevPos = curPos;
            isNew = false;


            // Only hold if it's not too large a movement.
            if ((curPos - holdPos).magnitude <= HOLD_DIST * maxDim)
            {
                holdTime += Time.deltaTime;

                // At 60 fps holdTime passes 0.2 s around the 13th still frame; from then each
                // still frame emits a Hold and returns, skipping direction tracking and the flick
                // check.
                if (holdTime > HOLD_TIME)
                {
                    Hold hold = VoInput.AddTouch(VoInput.I.holds) as Hold;
                    hold.touchID = touchID;
                    hold.pos = curPos;
                    hold.lifetime = holdTime;
					hold.hasMoved = hasMoved;
                    // firstHold stays true for the whole first hold, since hasHeld only flips when
                    // the finger leaves a hold of at least HOLD_TIME.
                    hold.firstHold = !hasHeld;
                    return;
                }
            }
            else
            {
                // Leaving the radius after a full hold records it, so later holds report firstHold
                // false.
                if (holdTime >= HOLD_TIME) hasHeld = true;
                holdPos = curPos;
                holdTime = 0.0f;
				hasMoved = true;

                // Easier to flick if you've moved away a little bit from start.
                if ((curPos - rootPos).magnitude > 0.2f * maxDim)
				{
					// Needs 0.2 of the larger dimension from rootPos, e.g. 384 px on a 1920 px
					// screen.
					canFlick = true;
				}
            }

            // If it's released, don't do any of that buzz.
            if (released == true) return;

            // Horizontal intention.
            if (dir.sqrMagnitude == 0.0f)
			{
				// If it's 0, then initiate with a direction.
				dir = posDiff.normalized;
			}
			else
			{
                // When you back up and forward, kill this touch.
				if (Vector2.Dot(posDiff, dir) < 0.0f)
				{
                    // Fake right before we reset.
					End(false);
					// After End(false) may flick the finished segment, Reset starts a new segment
					// at curPos with dir cleared, while rootPos, hasMoved and hasHeld are restored
					// and canFlick is forced on, so the return stroke can flick at once.
					Reset(curPos);
					canFlick = true;
					rootPos = saveRootPos;
					hasMoved = true;
                    hasHeld = saveHasHeld;
					return;
				}
			}

            // Horizontal.
            if (Mathf.Sign(posDiff[0]) == Mathf.Sign(curToRootDir[0]) && Mathf.Abs(posDiff[0]) > 0.0f)
            {
                // Moving toward rootPos pulls it toward the finger by 6*deltaTime of the gap,
                // about 10% per frame at 60 fps, so the anchor follows a finger that backs up.
                rootPos[0] = Mathf.Lerp(rootPos[0], curPos[0], 6.0f * Time.deltaTime);
            }
            // Vertical.
            if (Mathf.Sign(posDiff[1]) == Mathf.Sign(curToRootDir[1]) && Mathf.Abs(posDiff[1]) > 0.0f)
            {
                rootPos[1] = Mathf.Lerp(rootPos[1], curPos[1], 6.0f * Time.deltaTime);
            }

            // Mid-drag flick check; with released false the gesture stays alive, and it only fires
            // once canFlick is set.
            End(false);
        }


        // In Android there might be touches where there is no Move, only
        // begining and end, and these touches need to move for some reason??? 
		public void ReTick()
        {
            // Ticks at the last position, so posDiff is zero: the slide repeats, hold time keeps
            // growing and no reversal can trigger.
            Tick(prevPos);
        }

        /// <summary>
        /// On release it frees the slot, and a fake touch's count, before the consumed check, so
        /// consumed gestures still release. It then emits at most one Flick or, on release, one
        /// Tap; a flick clears canFlick, so another mid-drag flick waits for canFlick to be set
        /// again.
        /// </summary>
        public void End(bool released)
        {
            int releasedID = touchID; // The flick or tap of a release still names its finger.
            // When released, destroy it, else it stays alive.
            if (released)
            {
                if (touchID < 0)
                {
                    VoInput.I.numFakeTouches--;
                }
                active = false;
			    touchID = 0;
            }

            if (consumed) return;
            float maxDim = Mathf.Max(Screen.width, Screen.height);
            if ((canFlick || released) && dir.sqrMagnitude > 0.0f && DoesPassFlickThreshold())
            {
                Vector2 realDiff = saveCurPos - startPos;
			    Flick flick = VoInput.AddTouch(VoInput.I.flicks) as Flick;
		        // The lifetime floor of one frame avoids dividing by zero for a segment that has
		        // not aged yet.
		        flick.vector = realDiff / Mathf.Max(lifetime, Time.deltaTime);
			    flick.dir = realDiff.normalized;
			    flick.onRelease = released;
                flick.startPos = startPos;
                flick.touchID = releasedID;
			    canFlick = false;
                return;
            }


		    // Uses the whole touch's time and displacement, e.g. on 1920 px a press released
		    // within 0.5 s and under 76.8 px from touchdown is a tap, even if Holds fired
		    // meanwhile.
		    if (released == true && saveLifeTime < TAP_TIME)
		    {
                float diffStart = (saveStartPos - saveCurPos).magnitude / maxDim;
                float elapsed = Time.time - lastTapTime;
                float diffBeforeStart = (saveCurPos - lastTapPos).magnitude / maxDim;
				if (diffStart < TAP_DIST)
				{
					Tap tap = VoInput.AddTouch(VoInput.I.taps) as Tap;
					tap.touchID = releasedID;
					tap.pos = saveCurPos;
					// lastTap fields are static and shared by all gestures, so a tap by another
					// finger near the last one in place and time also raises count.
					if (elapsed < DOUBLE_TAP_TIME && diffBeforeStart < DOUBLE_TAP_DIST)
					{
						tap.count = lastTapCount + 1;
					}
					else
					{
						tap.count = 1;
					}

                    lastTapTime = Time.time;
                    lastTapPos = tap.pos;
                    lastTapCount = tap.count;
				}
		    }
        }

        /// <summary>
        /// Measures the segment from startPos to the last ticked position as a fraction of the
        /// larger dimension, with a required speed that grows with distance. E.g. 0.1 of the screen
        /// in 0.2 s is speed 0.5 against a minimum of 0.3039 and passes, but over 0.4 s it is 0.25
        /// and fails.
        /// </summary>
        public bool DoesPassFlickThreshold()
        {
            if (dir.sqrMagnitude == 0.0f) return false;
            float maxDim = Mathf.Max(Screen.width, Screen.height);
			Vector2 diff = (saveCurPos - startPos) / maxDim;
            float distFromStart = diff.magnitude;
            float speed = distFromStart / lifetime;
            float minSpeed = 1.739f * distFromStart + 0.13f;
            return distFromStart >= HOLD_DIST && speed >= minSpeed;
        }
    }


	/// <summary>
	/// When set, Update still frees the pools, so every output list reads empty.
	/// </summary>
	public static bool disabled = false;
    /// <summary>
    /// Sizes every pool and the gesture array in Awake and caps simultaneous fingers; the loops
    /// read it live, so it must not change after Awake.
    /// </summary>
    public static int MAX_TOUCHES = 16;
    /// <summary>
    /// Shared views reused by the Get methods, so a held view has its count rebuilt by the next Get
    /// call of the same kind.
    /// </summary>
    static TouchArray flicksArray = new TouchArray();
    static TouchArray slidesArray = new TouchArray();
    static TouchArray holdsArray = new TouchArray();
    static TouchArray tapsArray = new TouchArray();


    bool isMobile;
    [HideInInspector] public int numFakeTouches = 0;
    Flick[] flicks;
    Slide[] slides;
    Hold[] holds;
    Tap[] taps;
    Gesture[] gestures;

    // Last tap of the gesture.
    public static bool hasTouch;
    public static int lastTapCount = 0;
    public static float lastTapTime = 0;
    public static Vector2 lastTapPos = new Vector2();

    public static bool IsMobile() { return VoInput.I.isMobile; }






    /// <summary>
    /// Each call recounts the pool, so Count reflects VoInput.Consume only after calling the Get
    /// method again.
    /// </summary>
    public static TouchArray GetFlicks() { flicksArray.SetInputs(VoInput.I.flicks); return flicksArray; }
	public static TouchArray GetSlides() { slidesArray.SetInputs(VoInput.I.slides); return slidesArray; }
	public static TouchArray GetHolds() { holdsArray.SetInputs(VoInput.I.holds); return holdsArray; }
	public static TouchArray GetTaps() { tapsArray.SetInputs(VoInput.I.taps); return tapsArray; }



    public override void Awake()
    {
        base.Awake(); // VoSingleton

        flicks = new Flick[MAX_TOUCHES];
        slides = new Slide[MAX_TOUCHES];
        holds = new Hold[MAX_TOUCHES];
        taps = new Tap[MAX_TOUCHES];
        gestures = new Gesture[MAX_TOUCHES];
        for (int i = 0; i < MAX_TOUCHES; i++)
        {
            flicks[i] = new Flick();
            slides[i] = new Slide();
            holds[i] = new Hold();
            taps[i] = new Tap();
            gestures[i] = new Gesture();
        }

        // With isMobile fixed to true, the mouse emulation in Update runs only in the editor.
        isMobile = true;

        Clear();
    }

    void Clear()
    {
        for (int i = 0; i < MAX_TOUCHES; i++)
        {
            flicks[i].active = false;
            flicks[i].consumed = false;
            slides[i].active = false;
            slides[i].consumed = false;
            holds[i].active = false;
            holds[i].consumed = false;
            taps[i].active = false;
            taps[i].consumed = false;
        }

        hasTouch = false;
    }

    void Update()
    {
        // Outputs last exactly one frame: every pool is freed before the gestures fill it again.
        Clear();

        if (disabled) return;

        // First do tick ends.
        for (int i = 0; i < MAX_TOUCHES; i++)
        {
            Gesture gesture = gestures[i];
            if (gesture.active == false) continue;

            // Ignore fake touches.
            if (gesture.touchID < 0) continue;

            // A touch that leaves Input.touches without an Ended or Canceled phase is released at
            // its last ticked position.
            if (!TouchExists(gesture.touchID))
            {
                gesture.Tick(gesture.saveCurPos, true);
                gesture.End(true);
            }
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            int gestureId = GetGestureIndex(t.fingerId);

            // Continue
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
            {
                if (gestureId != -1)
                {
                    gestures[gestureId].Tick(t.position, true);
                    gestures[gestureId].End(true);
                }
            }
            else
            {
                // New
                if (gestureId == -1)
                {
                    // A new finger takes the first free gesture slot.
                    for (int k = 0; k < MAX_TOUCHES; k++)
                    {
                        if (gestures[k].active == false)
                        {
                            gestures[k].NewTouch(t);
                            gestureId = k;
                            break;
                        }
                    }
                    VoHelp.Assert(gestureId < MAX_TOUCHES, "Ran out of touches!");
                }
                else if (t.phase == TouchPhase.Began)
                {
                    // ReUse
                    gestures[gestureId].NewTouch(t);
                }

                gestures[gestureId].active = true;
                // Each live touch is ticked once per frame here, which produces its Slide.
                gestures[gestureId].Tick(t.position);
                hasTouch = true;
            }
        }

        // Mouse controller. Used for other systems
        if (isMobile == false || Application.isEditor)
        {
            // A mouse press opens a fake touch in a free slot and can coexist with gestures kept
            // around by DownArrow, which emulates multi-touch.
            if (Input.GetMouseButtonDown(0))
            {
                for (int i = 0; i < MAX_TOUCHES; i++)
                {
                    if (gestures[i].active == false)
                    {
                        gestures[i].FakeNewTouch();
                        break;
                    }
                }
            }

            for (int i = 0; i < MAX_TOUCHES; i++)
            {
                if (gestures[i].active == true)
                {
                    hasTouch = true;
                    // Kept-around gestures are re-ticked at their last position, so they keep
                    // producing slides and holds.
                    if (gestures[i].mouseControlled == true)
                    {
                        // Mouse controlled
                        gestures[i].Tick(Input.mousePosition, Input.GetMouseButtonUp(0));
                    }
                    else
                    {
                        // Non-Mouse Controlled
                        gestures[i].ReTick();
                    }
                }
            }


            
            if (Input.GetMouseButtonUp(0))
            {
                for (int i = 0; i < MAX_TOUCHES; i++)
                {
                    // Only the first mouse-controlled gesture is released; if DownArrow marked it,
                    // it stays active as a stationary kept-around touch.
                    if (gestures[i].mouseControlled == true)
                    {
                        gestures[i].mouseControlled = false;
                        if (!gestures[i].mouseKeepAround) gestures[i].End(true);
                        break;
                    }
                }
            }

            // You can release the mouse now!
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                for (int i = 0; i < MAX_TOUCHES; i++)
                {
                    if (gestures[i].active && gestures[i].mouseControlled)
                    {
                        // The coming mouse-up then hands this gesture to ReTick instead of ending
                        // it.
                        gestures[i].mouseKeepAround = true;
                        break;
                    }
                }
            }

            // Clear all need-to-be active. Even if you're not still pressing down.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                for (int i = 0; i < MAX_TOUCHES; i++)
                {
                    // Ends the first active gesture not under the mouse, one per key press.
                    if (gestures[i].active == true && !gestures[i].mouseControlled)
                    {
                        gestures[i].mouseKeepAround = false;
                        gestures[i].End(true);
                        break;
                    }
                }
            }
        }
    }


    void OnDrawGizmos()
    {
        if (!Application.isPlaying) return;

        Camera cam = Camera.main;

        TouchArray inputs = GetSlides();

        for (int i = 0, count = inputs.Count(); i < count; i++)
        {
            Slide slide = inputs.Get(i) as Slide;

            // Orthographic cameras scale the cube with their view size so it stays visible;
            // perspective uses unit size.
            Vector3 size = new Vector3(1, 1, 1) * (cam.orthographic ? cam.orthographicSize * 0.1f : 1f);

            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(WorldPos(slide.curPos), size);
        }
    }

	public static Vector3 WorldPos(Vector3 pos)
    {
		// Adds the Android status bar height before converting, and adding Vector3.forward puts
		// the point one unit in front of the main camera.
		pos.y += AndroidHelper.GetStatusBarHeight();
		return Camera.main.ScreenToWorldPoint(pos + Vector3.forward);
    }

	/// <summary>
	/// Claims the first inactive slot; slots are freed only by Clear at the start of Update, so
	/// each pool holds at most MAX_TOUCHES outputs per frame.
	/// </summary>
	public static BaseInput AddTouch(BaseInput[] array)
	{
       for (int i = 0; i < MAX_TOUCHES; i++)
       {
           if (array[i].active == false)
           {
               array[i].active = true;
               return array[i];
           }
       }
       VoHelp.Assert(false, string.Empty);
       return null;
	}

    /// <summary>
    /// Returns the first slot with this touchID whether active or not, or -1 when there is none.
    /// </summary>
    int GetGestureIndex(int touchID)
    {
        for (int i = 0; i < MAX_TOUCHES; i++)
        {
            if (gestures[i].touchID == touchID) return i;
        }
        return -1;
    }

	public static bool TouchExists(int fingerId)
    {
		for (int i = 0; i < Input.touchCount; i++)
        {
           if (Input.GetTouch(i).fingerId == fingerId) return true;
		}
        return false;
    }

    // Easy access to touch.
    public static Touch GetTouch(int fingerId)
    {
		for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i); 
           if (t.fingerId == fingerId) return t;
		}

        VoHelp.Assert(false, "Touch doesn't exist!");
        // After a failed assert the caller gets a default Touch.
        return new Touch();
    }


    /// <summary>
    /// Rejects the origin and any point on or outside the screen border.
    /// </summary>
    public static bool ValidPos(Vector2 pos)
    {
            if (pos.sqrMagnitude == 0.0f) return false;
            if (pos[0] <= 0.0f || pos[0] >= Screen.width) return false;
            if (pos[1] <= 0.0f || pos[1] >= Screen.height) return false;
            return true;
    }

	/// <summary>
	/// Besides flagging the output, consumes every gesture with the same touchID, so that touch
	/// emits nothing more until a new touch starts in its slot.
	/// </summary>
	public static void Consume(BaseInput input)
	{
        input.consumed = true;
        for (int i = 0; i < MAX_TOUCHES; i++)
        {
            if (VoInput.I.gestures[i].touchID == input.touchID)
            {
                VoInput.I.gestures[i].consumed = true;
            }
        }
 	}

    public static void ConsumeAll()
    {
        // Get this list
        TouchArray slides = GetSlides();
        // The count is taken once up front, and each pass consumes the first unconsumed slide, so
        // all of this frame's slides end up consumed.
        for (int i = slides.Count(); i > 0; i--)
        {
            // Consumed slides are skipped, so the first one is always the next.
            Slide slide = slides.Get(0) as Slide;
            Consume(slide);
        }
    }
}
