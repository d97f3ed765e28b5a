// Stand-in for the device platform's UI toolkit: the view tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.NUI.BaseComponents;

public class VisibilityChangedEventArgs : EventArgs
{
    public bool Visibility { get; init; }
}

public partial class View : IDisposable
{
    private View parent;
    private float width;
    private float height;
    private LayoutItem layout;
    private LayoutItem itemForParent;
    protected bool disposed;

    /// <summary>Raised by Show and Hide when they change this view's visibility or that of an ancestor.</summary>
    public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    public event EventHandler Relayout;

    /// <summary>Read only; change through Add and Remove.</summary>
    public List<View> Children { get; } = new List<View>();

    public bool Visibility { get; private set; } = true;

    public Size2D Size2D
    {
        get => new Size2D((int)SizeWidth, (int)SizeHeight);
        set => Size = new Size(value.Width, value.Height);
    }

    public Size Size
    {
        get => new Size(SizeWidth, SizeHeight);
        set => (SizeWidth, SizeHeight) = (value.Width, value.Height);
    }

    /// <summary>With FillToParent or MatchParent, the parent's width less its padding; setting it fixes it.</summary>
    public float SizeWidth
    {
        get => FillsParent(WidthResizePolicy, WidthSpecification) ? parent.SizeWidth - parent.Padding.Start - parent.Padding.End : width;
        set => (width, WidthResizePolicy, WidthSpecification) = (value, ResizePolicyType.Fixed, (int)value);
    }

    public float SizeHeight
    {
        get => FillsParent(HeightResizePolicy, HeightSpecification) ? parent.SizeHeight - parent.Padding.Top - parent.Padding.Bottom : height;
        set => (height, HeightResizePolicy, HeightSpecification) = (value, ResizePolicyType.Fixed, (int)value);
    }

    /// <summary>The position; setting X or Y on the object got here moves this view.</summary>
    public Position2D Position2D
    {
        get => new Position2D((int)PositionX, (int)PositionY) { Owner = this };
        set => (PositionX, PositionY) = (value.X, value.Y);
    }

    public float PositionX { get; set; }
    public float PositionY { get; set; }
    public ResizePolicyType WidthResizePolicy { get; set; }
    public ResizePolicyType HeightResizePolicy { get; set; }
    public int WidthSpecification { get; set; }
    public int HeightSpecification { get; set; }

    /// <summary>The layout that places this view's children; StandInHost.Frame runs it.</summary>
    public LayoutItem Layout
    {
        get => layout;
        set
        {
            layout = value;
            layout?.Owner = this;
        }
    }

    /// <summary>
    /// These appearance properties only keep what is set: nothing here reads them to draw, fade,
    /// rotate or clip the view, whereas NUI shows each of them on screen.
    /// </summary>
    public float Opacity { get; set; } = 1f;
    public Rotation Orientation { get; set; }
    public bool PositionUsesPivotPoint { get; set; }
    public ParentOrigin ParentOrigin { get; set; }
    public PivotPoint PivotPoint { get; set; }
    public ClippingModeType ClippingMode { get; set; }
    public Extents Margin { get; set; } = new Extents(0, 0, 0, 0);
    public Extents Padding { get; set; } = new Extents(0, 0, 0, 0);
    public Color BackgroundColor { get; set; }
    public string BackgroundImage { get; set; }
    public PropertyMap Background { get; set; }
    public string StyleName { get; set; }
    public bool Focusable { get; set; }
    public virtual bool IsEnabled { get; set; } = true;

    internal LayoutItem ItemForParent => layout ?? (itemForParent ??= new LayoutItem { Owner = this });

    internal List<TapGestureDetector> Detectors { get; } = new List<TapGestureDetector>();

    internal Dictionary<string, object> Attached { get; } = new Dictionary<string, object>();

    internal Size LastRelayoutSize { get; set; }

    /// <summary>False for a null or disposed view.</summary>
    public static implicit operator bool(View view) => view is not null && !view.disposed;

    /// <summary>Adds the child last, taking it from its former parent.</summary>
    public virtual void Add(View child)
    {
        if (child == null || child == this || child.parent == this)
        {
            return;
        }

        child.parent?.Children.Remove(child);
        Children.Add(child);
        child.parent = this;
        OnChildAddedForBinding(child);
    }

    public virtual void Remove(View child)
    {
        if (child != null && child.parent == this)
        {
            Children.Remove(child);
            child.parent = null;
        }
    }

    public View GetParent() => parent;

    public void Unparent() => parent?.Remove(this);

    public void Show() => SetVisibility(true);

    public void Hide() => SetVisibility(false);

    public void Dispose() => Dispose(DisposeTypes.Explicit);

    /// <summary>Marks the view disposed and takes it out of its parent.</summary>
    protected virtual void Dispose(DisposeTypes type)
    {
        if (!disposed)
        {
            parent?.Children.Remove(this);
            parent = null;
            disposed = true;
        }
    }

    /// <summary>
    /// Here Relayout comes only from StandInHost.Frame, when Size differs from LastRelayoutSize,
    /// not from a render engine as in NUI.
    /// </summary>
    internal void RaiseRelayout() => Relayout?.Invoke(this, EventArgs.Empty);

    partial void OnChildAddedForBinding(View child);

    private bool FillsParent(ResizePolicyType policy, int specification) => parent != null && (policy == ResizePolicyType.FillToParent || specification == LayoutParamPolicies.MatchParent);

    private void SetVisibility(bool visible)
    {
        if (Visibility != visible)
        {
            Visibility = visible;
            RaiseVisibilityChanged(visible);
        }
    }

    private void RaiseVisibilityChanged(bool visible)
    {
        VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs { Visibility = visible });
        foreach (View child in Children.ToArray())
        {
            if (child.Visibility)
            {
                child.RaiseVisibilityChanged(visible);
            }
        }
    }
}
