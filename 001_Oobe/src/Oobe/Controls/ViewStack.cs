using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Oobe.Controls
{
    /// <summary>
    /// Represents a custom page which will cache the remove for OOBE.
    /// </summary>
    public class ViewStack : View
    {
        private Animation pageEnterAnimation;
        private Animation pageLeaveAnimation;


        private List<View> views = new List<View>();
        private List<View> viewsToRemove = new List<View>();

        /// <summary>
        /// Constructor
        /// </summary>
        public ViewStack()
        {
            ClippingMode = ClippingModeType.ClipToBoundingBox;
            Layout = new ViewStackBaseCustomLayout();
            pageEnterAnimation = new Animation();
            pageLeaveAnimation = new Animation();

            pageEnterAnimation.Finished += OnPageEntered;
            pageLeaveAnimation.Finished += OnPageLeave;
        }

        /// <summary>
        /// Sets the duration of page transition animation. (default 125 in ms)
        /// </summary>
        public int ScrollDuration { get; set; } = 125;

        /// <summary>
        /// Returns the right padding used by the page animations. Defaults to 0.
        /// </summary>
        public int PagesRightPadding { get; set; }

        /// <summary>
        /// Returns the left padding used by the page animations and layout. Defaults to 0.
        /// </summary>
        public int PagesLeftPadding { get; set; }

        /// <summary>
        /// Occurs when page entered animation or page left animation has finished.
        /// </summary>
        public event EventHandler TransitionFinished;

        public View Current
        {
            get
            {
                if (views.Count <= 0)
                {
                    return null;
                }

                return views[views.Count - 1];
            }
        }

        public View Previous
        {
            get
            {
                if (views.Count <= 1)
                {
                    return null;
                }

                return views[views.Count - 2];
            }
        }

        public void Pop()
        {
            // Pop must be after Push method call.
            // Cannot pop if there are no pages pushed.
            if (Current == null)
            {
                return;
            }

            // Any running transition is snapped to its final state and cleared first, so its
            // queued property animations do not stack with the new ones.
            FinishAnimations();
            // Views popped earlier but not yet removed are disposed here, so at most one
            // transition's worth of views is ever pending.
            RemoveAllDelayedViews();

            // The leave animation captures Previous and Current before the top view is removed
            // from the list; after removal Previous would be the new Current.
            StartPageLeaveAnimation(Previous, Current);

            // The popped view stays attached while it slides out and is removed and disposed only
            // when the leave animation finishes or the next Push or Pop starts.
            AddViewToDelayRemove(Current);
            views.Remove(Current);
        }

        public void Push(View view)
        {
            FinishAnimations();
            RemoveAllDelayedViews();
            Add(view);
            views.Add(view);
            // Previous and Current are read after the add, so the new view is Current and the old
            // top view is Previous; on the first Push Previous is null and only the new view
            // moves.
            StartPageEnterAnimation(Previous, Current);
        }

        /// <summary>
        /// The measure and layout policies for this ViewStack which defines the width/height of the whole view.
        /// </summary>
        /// This custom layout will not use any MeasureSpecification and will force sets the width/height to the ViewStack’s Size2D value whenever a OnMeasure event is dispatched.
        /// New added children will have the same size as this ViewStack object.
        private class ViewStackBaseCustomLayout : LayoutGroup
        {
            protected override void OnMeasure(MeasureSpecification widthMeasureSpec, MeasureSpecification heightMeasureSpec)
            {
                var owner = Owner as ViewStack;
                if (!owner)
                    return;

                var width = owner.Size2D.Width;
                var height = owner.Size2D.Height;

                SetMeasuredDimensions(
                    ResolveSizeAndState(new LayoutLength(width), widthMeasureSpec, MeasuredSize.StateType.MeasuredSizeOK),
                    ResolveSizeAndState(new LayoutLength(height), heightMeasureSpec, MeasuredSize.StateType.MeasuredSizeOK));
            }

            protected override void OnLayout(bool changed, LayoutLength left, LayoutLength top, LayoutLength right, LayoutLength bottom)
            {
                var owner = Owner as ViewStack;
                // The layout is skipped when nothing changed, so children keep the positions set
                // by the animations.
                if (!changed || !owner)
                {
                    return;
                }

                var width = owner.Size2D.Width;
                var height = owner.Size2D.Height;

                foreach (var layoutItem in LayoutChildren)
                {
                    // The top view fills the stack, and every other child is offset left by
                    // PagesLeftPadding to match the position set by the enter animation.
                    if (layoutItem.Owner == owner.Current)
                    {
                        // Size all of the children to the size of the control
                        layoutItem.Layout(new LayoutLength(0), new LayoutLength(0), new LayoutLength(width), new LayoutLength(height));
                    }
                    else
                    {
                        layoutItem.Layout(new LayoutLength(-owner.PagesLeftPadding), new LayoutLength(0), new LayoutLength(width - owner.PagesLeftPadding), new LayoutLength(height));
                    }
                }
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            // Release your own unmanaged resources here.
            // You should not access any managed member here except static instance.
            // because the execution order of Finalizes is non-deterministic.
            if (disposed)
            {
                return;
            }

            // The animations are disposed only on explicit disposal, because managed members must
            // not be touched from a finalizer.
            if (type == DisposeTypes.Explicit)
            {
                // Release your own managed resources here.
                // You should release all of your own disposable objects here.
                pageEnterAnimation.Dispose();
                pageLeaveAnimation.Dispose();
            }

            // You must call base.Dispose(type);
            base.Dispose(type);
        }

        private static void FinishAnimation(Animation anim)
        {
            if (anim != null)
            {
                if (anim.State == Animation.States.Playing)
                {
                    anim.Stop(Animation.EndActions.StopFinal);
                }

                // Clear drops the targets queued by AnimateTo so the shared Animation instance can
                // be reused for the next transition.
                anim.Clear();
            }
        }

        void AddViewToDelayRemove(View view)
        {
            if (view)
            {
                viewsToRemove.Add(view);
            }
        }

        void RemoveAllDelayedViews()
        {
            foreach (var item in viewsToRemove)
            {
                // Each view is hidden, detached and then disposed; the list is cleared afterwards,
                // because removing items while iterating would throw.
                item.Hide();
                Remove(item);
                item.Dispose();
            }

            viewsToRemove.Clear();
        }

        void FinishAnimations()
        {
            FinishAnimation(pageLeaveAnimation);
            FinishAnimation(pageEnterAnimation);
        }
        
        
        void StartPageLeaveAnimation(View back, View front)
        {
            pageLeaveAnimation.Duration = ScrollDuration;
            pageLeaveAnimation.DefaultAlphaFunction = new AlphaFunction(AlphaFunction.BuiltinFunctions.EaseOutSine);

            if (back != null)
            {
                pageLeaveAnimation.AnimateTo(back, "PositionX", 0);
            }

            if (front != null)
            {
                pageLeaveAnimation.AnimateTo(front, "PositionX", Size2D.Width + PagesRightPadding);
            }

            pageLeaveAnimation.Play();
        }

        void StartPageEnterAnimation(View back, View front)
        {
            pageEnterAnimation.Duration = ScrollDuration;
            pageEnterAnimation.DefaultAlphaFunction = new AlphaFunction(AlphaFunction.BuiltinFunctions.EaseOutSine);

            if (back != null)
            {
                // The covered view is shifted left by PagesLeftPadding relative to this stack's
                // own X position.
                var pos = Position2D.X - PagesLeftPadding;
                pageEnterAnimation.AnimateTo(back, "PositionX", pos);
            }

            if (front != null)
            {
                // The incoming view starts just past the right edge and slides to 0. For example,
                // a width of 720 with right padding 10 places it at 730.
                front.Position2D.X = Size2D.Width + PagesRightPadding;
                pageEnterAnimation.AnimateTo(front, "PositionX", 0);
            }

            pageEnterAnimation.Play();
        }

        void OnPageEntered(object sender, EventArgs args)
        {
            // Only the leave animation triggers disposal; the enter animation just raises
            // TransitionFinished.
            TransitionFinished?.Invoke(this, new EventArgs());
        }

        void OnPageLeave(object sender, EventArgs args)
        {
            // Popped views are disposed only after the slide-out ends, so they remain visible
            // during the animation.
            RemoveAllDelayedViews();
            TransitionFinished?.Invoke(this, new EventArgs());
        }
    }
}
