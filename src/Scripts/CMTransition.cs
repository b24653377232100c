/*
 * Draws a full-screen transition over the scene with immediate-mode GUI: a tiled or single texture
 * that grows or shrinks, a fade, or a texture strip that swipes across. Start sizes a working
 * rectangle from the texture or the screen and turns the effect on. Update then advances elapsed
 * time each frame and uses Map to move that rectangle between its start and end values. OnGUI
 * reads the same rectangle to draw, so sizeRect is the state the two share, and for Fade its x
 * field holds opacity rather than a position. When elapsed time passes duration the effect stops,
 * rewinds, and may destroy its GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class CMTransition : MonoBehaviour
{
    public Transition transitionStyle = Transition.Textured;
    public float duration = 5;
    /// <summary>
    /// Seconds elapsed since the transition began; Update advances it, and both ResetTransition and
    /// finishing set it back to 0.
    /// </summary>
    float durationValue = 0;
    public inOrOut transitionInOrOut = inOrOut.TransitionOut;
    public Texture2D customTexture;
    public Texture2D fillTexture;
    /// <summary>
    /// Percentages, so 100 keeps the base size and 200 doubles it; x scales widths and y scales
    /// heights.
    /// </summary>
    public Vector2 oversizeTexture = new Vector2(100, 100);
    public bool centered = true;
    public bool tiled = true;
    /// <summary>
    /// Recomputed by Update every frame and read by OnGUI; for Fade only x is used, as an opacity
    /// between 0 and 0.5.
    /// </summary>
    Rect sizeRect = new Rect();
    /// <summary>
    /// Size captured in Start; the animation moves from or toward a scaled copy of it, and tile
    /// spacing uses it unscaled.
    /// </summary>
    Rect startSizeRect = new Rect();
    public bool destroyOnFinish = true;
    public bool enableTransition = false;

    public virtual void StartTransition()
    {
        enableTransition = true;
        // Calling Update here runs the first step in the same frame instead of waiting for the
        // next one.
        Update();
    }

    public virtual void StopTransition()
    {
        enableTransition = false;
    }

    public virtual void ResetTransition()
    {
        // Only rewinds time; the rectangle keeps its values until the next Update recomputes them.
        durationValue = 0;
    }

    public virtual void Start()
    {
        // Fade has no case, so its rectangle stays at zero until Update writes opacity into x;
        // every other case reads customTexture, so it must be assigned before Start runs.
        switch (transitionStyle)
        {
            case Transition.Textured:
                if (tiled)
                {
                    startSizeRect = sizeRect = new Rect(0, 0, customTexture.width, customTexture.height);
                }
                else
                {
                    // The size follows screen width: on an 800-pixel screen with oversize x at
                    // 150, the rectangle is 1200 by 1200.
                    startSizeRect = sizeRect = new Rect(0, 0, Screen.width * (oversizeTexture.x / 100), Screen.width * (oversizeTexture.x / 100));
                }
                break;
            case Transition.SwipeLeft:
                startSizeRect = sizeRect = new Rect(Screen.width, 0, customTexture.width, customTexture.height);
                break;
            case Transition.SwipeRight:
                startSizeRect = sizeRect = new Rect(-customTexture.width, 0, customTexture.width, customTexture.height);
                break;
        }
        // Start turns the effect on, so the component plays as soon as it starts, whatever
        // enableTransition was set to.
        StartTransition();
    }

    public virtual void Update()
    {
        if (enableTransition)
        {
            // Because of <=, one more step runs when elapsed time equals duration; that step can
            // overshoot by one deltaTime, and Map then extrapolates slightly past the end value.
            if (durationValue <= duration)
            {
                durationValue += Time.deltaTime;
                switch (transitionStyle)
                {
                    case Transition.Textured:
                        if (tiled)
                        {
                            if (transitionInOrOut == inOrOut.TransitionOut)
                            {
                                // With a 64-pixel tile, oversize 100 and duration 5, the width is
                                // 0 at the start and 32 at 2.5 seconds.
                                sizeRect.width = Map(durationValue, 0, duration, 0, startSizeRect.width * (oversizeTexture.x / 100));
                                sizeRect.height = Map(durationValue, 0, duration, 0, startSizeRect.height * (oversizeTexture.y / 100));
                            }
                            else
                            {
                                sizeRect.width = Map(durationValue, 0, duration, startSizeRect.width * (oversizeTexture.x / 100), 0);
                                sizeRect.height = Map(durationValue, 0, duration, startSizeRect.height * (oversizeTexture.y / 100), 0);
                            }
                        }
                        else
                        {
                            if (transitionInOrOut == inOrOut.TransitionOut)
                            {
                                sizeRect.width = Map(durationValue, 0, duration, startSizeRect.width * (oversizeTexture.x / 100), 0);
                                sizeRect.height = Map(durationValue, 0, duration, startSizeRect.height * (oversizeTexture.y / 100), 0);
                            }
                            else
                            {
                                sizeRect.width = Map(durationValue, 0, duration, 0, startSizeRect.width * (oversizeTexture.x / 100));
                                sizeRect.height = Map(durationValue, 0, duration, 0, startSizeRect.height * (oversizeTexture.y / 100));
                            }
                            // Centering example: on an 800 by 600 screen, a 400 by 400 rectangle
                            // gets x 200 and y 100.
                            if (centered)
                            {
                                sizeRect.x = Screen.width / 2 - sizeRect.width / 2;
                                sizeRect.y = Screen.height / 2 - sizeRect.height / 2;
                            }
                        }
                        break;
                    case Transition.Fade:
                        if (transitionInOrOut == inOrOut.TransitionOut)
                        {
                            // Opacity rises linearly; at 2.5 of 5 seconds it is 0.25.
                            sizeRect.x = Map(durationValue, 0, duration, 0, 0.5f);
                        }
                        else
                        {
                            sizeRect.x = Map(durationValue, 0, duration, 0.5f, 0);
                        }
                        break;
                    case Transition.SwipeLeft:
                        if (transitionInOrOut == inOrOut.TransitionOut)
                        {
                            // The strip moves from fully off one side to fully off the other: with
                            // a 200-wide strip on an 800 screen, x runs from -200 to 1000 and is
                            // 400 halfway through.
                            sizeRect.x = Map(durationValue, 0, duration, -sizeRect.width, Screen.width + sizeRect.width);
                        }
                        else
                        {
                            sizeRect.x = Map(durationValue, 0, duration, Screen.width + sizeRect.width, -sizeRect.width);
                        }
                        break;
                    case Transition.SwipeRight:
                        if (transitionInOrOut == inOrOut.TransitionOut)
                        {
                            sizeRect.x = Map(durationValue, 0, duration, Screen.width + sizeRect.width, -sizeRect.width);
                        }
                        else
                        {
                            sizeRect.x = Map(durationValue, 0, duration, -sizeRect.width, Screen.width + sizeRect.width);
                        }
                        break;
                }
            }
            else
            {
                // Destroy takes effect at the end of the frame, so the flag and timer reset below
                // still run.
                if (destroyOnFinish)
                {
                    Destroy(gameObject);
                }

                enableTransition = false;
                durationValue = 0;
            }
        }
    }

    public virtual void OnGUI()
    {
        if (enableTransition)
        {
            int XCount = 0;
            int YCount = 0;

            switch (transitionStyle)
            {
                case Transition.Textured:
                    if (tiled)
                    {
                        // Sets how many tiles are drawn: on an 800-wide screen with 64-pixel
                        // tiles, the bound is 12.5 + 32 = 44.5, so XCount runs from 0 to 44.
                        for (XCount = 0; XCount <= Screen.width / startSizeRect.width + startSizeRect.width / 2; XCount++)
                        {
                            for (YCount = 0; YCount <= Screen.height / startSizeRect.height + startSizeRect.height / 2; YCount++)
                            {
                                // Each tile is offset back by the current size, so the grid shifts
                                // as tiles grow or shrink.
                                GUI.DrawTexture(new Rect(XCount * startSizeRect.width - sizeRect.width, YCount * startSizeRect.height - sizeRect.height, sizeRect.width * (oversizeTexture.x / 100), sizeRect.height * (oversizeTexture.y / 100)), customTexture);
                            }
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(sizeRect, customTexture);
                        // The four fill rectangles cover the top, bottom, left and right of the
                        // texture; their one-pixel overlaps leave no gap at the edges.
                        GUI.DrawTexture(new Rect(-1, -1, Screen.width + 2, sizeRect.y + 1), fillTexture);
                        GUI.DrawTexture(new Rect(-1, sizeRect.y + sizeRect.height, Screen.width + 2, Screen.height + 1), fillTexture);
                        GUI.DrawTexture(new Rect(-1, sizeRect.y, sizeRect.x + 1, sizeRect.y + sizeRect.height + 1), fillTexture);
                        GUI.DrawTexture(new Rect(sizeRect.x + sizeRect.width, sizeRect.y, Screen.width + 2, sizeRect.y + sizeRect.height), fillTexture);
                    }
                    break;
                case Transition.Fade:
                    // Stretches fillTexture over the whole screen, with the alpha taken from
                    // sizeRect.x.
                    Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fillTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0, new Color(0.5f, 0.5f, 0.5f, sizeRect.x));
                    break;
                case Transition.SwipeLeft:
                    if (tiled)
                    {
                        for (YCount = 0; YCount <= Screen.height / startSizeRect.height + startSizeRect.height / 2; YCount++)
                        {
                            GUI.DrawTexture(new Rect(sizeRect.x, YCount * startSizeRect.height - sizeRect.height, startSizeRect.width * (oversizeTexture.x / 100) + 1, startSizeRect.height * (oversizeTexture.y / 100)), customTexture);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(sizeRect.x, 0, sizeRect.width * (oversizeTexture.x / 100) + 1, Screen.height * (oversizeTexture.y / 100)), customTexture);
                    }
                    // The fill covers everything to the right of the strip's right edge.
                    GUI.DrawTexture(new Rect(sizeRect.x + sizeRect.width, 0, Screen.width + 2, Screen.height), fillTexture);
                    break;
                case Transition.SwipeRight:
                    if (tiled)
                    {
                        for (YCount = 0; YCount <= Screen.height / startSizeRect.height + startSizeRect.height / 2; YCount++)
                        {
                            GUI.DrawTexture(new Rect(sizeRect.x - 1, YCount * startSizeRect.height - sizeRect.height, startSizeRect.width * (oversizeTexture.x / 100) + 1, startSizeRect.height * (oversizeTexture.y / 100)), customTexture);
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(sizeRect.x - 1, 0, sizeRect.width * (oversizeTexture.x / 100) + 1, Screen.height * (oversizeTexture.y / 100)), customTexture);
                    }
                    // The fill covers the area from the left edge of the screen up to the strip.
                    GUI.DrawTexture(new Rect(0, 0, sizeRect.x, Screen.height), fillTexture);
                    break;
            }
        }
    }

    public virtual float Map(float value, float istart, float istop, float ostart, float ostop)
    {
        // Linear remap: Map(2.5, 0, 5, 0, 0.5) returns 0 + 0.5 * 0.5 = 0.25, and reversing the
        // output range runs the same motion backward.
        return ostart + (ostop - ostart) * ((value - istart) / (istop - istart));
    }

    public virtual void Enable()
    {
        // Unlike StartTransition, this does not run an immediate Update step.
        enableTransition = true;
    }

    public virtual void Main()
    {
    }
}

[Serializable]
public enum Transition {Textured, Fade, SwipeLeft, SwipeRight}
[Serializable]
public enum inOrOut {TransitionIn, TransitionOut}
