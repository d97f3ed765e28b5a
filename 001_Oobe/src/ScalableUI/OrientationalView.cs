/*
 * Keeps a stack of full-size pages in which only the newest, held last in a list, is fully shown.
 * Adding a page stops any running animations and flushes pages waiting for removal. It then slides
 * the new page in from the right edge while the page beneath slides left and fades out. Removing
 * the top page reverses this and queues that page, to be hidden, detached and disposed when the
 * leave animation ends or the next add or remove begins. TransitionFinished fires when either
 * slide animation ends.
 */
namespace ScalableUI;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Components;

public class OrientationalView : View
{
    /// <summary>
    /// Slide used for pushes; its Finished handler only raises TransitionFinished.
    /// </summary>
    private Animation pageEnterAnimation;
    /// <summary>
    /// Slide used for pops; its Finished handler also flushes the pages queued for removal.
    /// </summary>
    private Animation pageLeaveAnimation;
    /// <summary>
    /// Fade on the page beneath the top one; runs alongside whichever slide is playing and has no
    /// Finished handler.
    /// </summary>
    private Animation opacityEffectAnimation;
    /// <summary>
    /// Page stack in insertion order; the last entry is Current.
    /// </summary>
    private List<View> views = new List<View>();
    /// <summary>
    /// Popped pages kept attached to this view so their leave slide can play; emptied by
    /// RemoveAllDelayedViews.
    /// </summary>
    private List<View> viewsToRemove = new List<View>();
    
    public int PagesRightPadding {get;set;} = 0;
    public int PagesLeftPadding {get;set;} = 0;
    /// <summary>
    /// Used as the Duration of all three animations.
    /// </summary>
    public int ScrollDuration {get;set;} = 125;

    public OrientationalView() : base()
    {
        WidthSpecification = LayoutParamPolicies.MatchParent;
        HeightSpecification = LayoutParamPolicies.MatchParent;
        PositionUsesPivotPoint = true;
        ParentOrigin = ParentOrigin.Center;
        PivotPoint = PivotPoint.Center;
        ClippingMode = ClippingModeType.ClipToBoundingBox;
        pageEnterAnimation = new Animation();
        pageLeaveAnimation = new Animation();
        opacityEffectAnimation = new Animation();
        pageEnterAnimation.Finished += OnPageEntered;
        pageLeaveAnimation.Finished += OnPageLeave;
    }

    public override void Add(View child)
    {
        // For hide and show animation need to set false,
        // otherwise animation make translation as a child origo.
        // So inside view we need to move view to make it inside owner view.

        child.PositionUsesPivotPoint = false;
        AddStacking(child);
    }

    public override async void Remove(View child)
    {
        await RemoveStacking(child);
    }

    /// <summary>
    /// Pops the top page with its leave animation; does nothing on an empty stack.
    /// </summary>
    public void RemoveLastAdded()
    {
        if (Current != null)
        {
            // Current, not the last child: Children also holds pages still waiting for delayed
            // removal.
            Remove(Current);
        }
    }

    private async void AddStacking(View child)
    {
        // Stopping first leaves earlier targets at their end values and clears them, so the new
        // enter animation carries no stale targets; pages queued by a previous pop are then
        // disposed before the new page is attached.
        FinishAnimations();
        RemoveAllDelayedViews();
        base.Add(child);
        views.Add(child);
        // With a stack of one the back view is null, so only the new page slides and nothing
        // fades.
        StartPageEnterAnimation(Previous, Current);
        StartHideAnimation(Previous);
    }

    /// <summary>
    /// Popping the top page disposes it once it is flushed, so the caller must not reuse it; a
    /// lower page is only detached, not disposed.
    /// </summary>
    private async Task RemoveStacking(View child)
    {
        // Only removing the top page animates. A page lower in the stack leaves the list and this
        // view at once.
        if (Current == child)
        {
            FinishAnimations();
            RemoveAllDelayedViews();
            // Previous and Current are read from the list here, so the animations and the queueing
            // must happen before views.Remove changes them.
            StartPageLeaveAnimation(Previous, Current);
            StartShowAnimation(Previous);
            // The page stays attached until OnPageLeave or the next add or remove flushes the
            // queue.
            AddViewToDelayRemove(Current);
            views.Remove(Current);
        }
        else
        {
            views.Remove(child);
            base.Remove(child);
        }
    }

    /// <summary>
    /// Top of the stack, or null when empty; Previous is the entry under it, or null with fewer
    /// than two pages.
    /// </summary>
    public View Current => views.Count > 0 ? views[views.Count - 1] : null;
    public View Previous => views.Count > 1 ? views[views.Count - 2] : null;

    /// <summary>
    /// Raised when a push or pop slide finishes; not raised when a page lower in the stack is
    /// removed.
    /// </summary>
    public event EventHandler TransitionFinished;

    protected override void Dispose(DisposeTypes type)
    {
        if (disposed)
        {
            return;
        }

        // Animations are disposed only on explicit disposal; base.Dispose runs in either case.
        if (type == DisposeTypes.Explicit)
        {
            pageEnterAnimation.Dispose();
            pageLeaveAnimation.Dispose();
            opacityEffectAnimation.Dispose();
        }
        base.Dispose(type);
    }

    private static void FinishAnimation(Animation anim)
    {
        if (anim != null)
        {
            // As preparation for next Animation, need to finish Play and clear values.
            if (anim.State == Animation.States.Playing)
            {
                // StopFinal leaves properties at their end values, so a page cut off mid-slide
                // ends fully in or fully out.
                anim.Stop(Animation.EndActions.StopFinal);
            }
            // Clear drops all targets so each Start method rebuilds its animation from scratch.
            anim.Clear();
        }
    }

    private void AddViewToDelayRemove(View view)
    {
        if (view)
        {
            viewsToRemove.Add(view);
        }
    }

    private void RemoveAllDelayedViews()
    {
        // Null entries are skipped; the list is cleared afterwards in every case.
        foreach (var view in viewsToRemove)
        {
            if (view != null)
            {
                view.Hide(); // Removing is fine but clipping still sees view in scene.
                base.Remove(view);
                view.Dispose();
            }
        }
        viewsToRemove.Clear();
    }

    private void FinishAnimations()
    {
        FinishAnimation(pageLeaveAnimation);
        FinishAnimation(pageEnterAnimation);
        FinishAnimation(opacityEffectAnimation);
    }

    private void StartPageLeaveAnimation(View back, View front)
    {
        pageLeaveAnimation.Duration = ScrollDuration;
        pageLeaveAnimation.DefaultAlphaFunction = new AlphaFunction(AlphaFunction.BuiltinFunctions.EaseOutSine);

        if (back != null)
        {
            // The page uncovered by a pop returns to X = 0, undoing the offset it got in
            // StartPageEnterAnimation.
            pageLeaveAnimation.AnimateTo(back, "PositionX", 0);
        }

        if (front != null)
        {
            // Example: width 720 and PagesRightPadding 20 slide the popped page to X = 740, past
            // the right edge.
            pageLeaveAnimation.AnimateTo(front, "PositionX", Size2D.Width + PagesRightPadding);
        }

        pageLeaveAnimation.Play();
    }

    private void StartPageEnterAnimation(View back, View front)
    {
        pageEnterAnimation.Duration = ScrollDuration;
        pageEnterAnimation.DefaultAlphaFunction = new AlphaFunction(AlphaFunction.BuiltinFunctions.EaseOutSine);


        if (back != null)
        {
            // The page pushed under slides to this view's own X minus PagesLeftPadding; at X = 0
            // with padding 50 it ends at -50, partly off the left edge.
            int backViewX = Position2D.X - PagesLeftPadding;
            pageEnterAnimation.AnimateTo(back, "PositionX", backViewX);
        }

        if (front != null)
        {
            // Starts off-screen to the right: width 720 and right padding 0 put the page at X =
            // 720 before it slides to 0.
            front.Position2D.X = Size2D.Width + PagesRightPadding;
            pageEnterAnimation.AnimateTo(front, "PositionX", 0);
        }

        pageEnterAnimation.Play();
    }

    private void OnPageEntered(object sender, EventArgs args)
    {
        TransitionFinished?.Invoke(this, new EventArgs());
    }

    private void OnPageLeave(object sender, EventArgs args)
    {
        // Flushing first means popped pages are gone before TransitionFinished listeners run.
        RemoveAllDelayedViews();

        TransitionFinished?.Invoke(this, new EventArgs());
    }

    private void StartHideAnimation(View view)
    {
        StartOpacityAnimation(view, 1.0f, 0.0f);
    }

    private void StartShowAnimation(View view)
    {
        StartOpacityAnimation(view, 0.0f, 1.0f);
    }

    private void StartOpacityAnimation(View view, float from, float to)
    {
        // A null view, such as Previous with only one page, skips the fade.
        if (view != null)
        {
            opacityEffectAnimation.Duration = ScrollDuration;

            // Set start value need to do here instead of Animation since Animation will hide.
            view.Opacity = from;
            opacityEffectAnimation.AnimateTo(view, "Opacity", to);
            opacityEffectAnimation.Play();
        }
    }
}
