// Stand-in for the device platform's UI toolkit: layouts, run by StandInHost.Frame.
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI;

public readonly record struct LayoutLength(float Value);

public record MeasureSpecification(LayoutLength Size);

public record MeasuredSize(LayoutLength Size, MeasuredSize.StateType State)
{
    public enum StateType { MeasuredSizeOK }
}

public class LayoutItem
{
    private object[] lastState;

    public View Owner { get; internal set; }

    public void Measure(MeasureSpecification widthMeasureSpec, MeasureSpecification heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

    /// <summary>
    /// Gives the owner the position (left, top) and the size (right - left, bottom - top), then calls OnLayout,
    /// telling whether the owner's position, size or children changed since the last time.
    /// </summary>
    public void Layout(LayoutLength left, LayoutLength top, LayoutLength right, LayoutLength bottom)
    {
        View owner = Owner;
        if (owner == null)
        {
            return;
        }

        var size = new Size(right.Value - left.Value, bottom.Value - top.Value);
        (owner.PositionX, owner.PositionY) = (left.Value, top.Value);
        if (owner.Size != size)
        {
            owner.Size = size;
        }

        object[] state = [owner.PositionX, owner.PositionY, size, .. owner.Children];
        bool changed = lastState == null || !state.SequenceEqual(lastState);
        lastState = state;
        OnLayout(changed, left, top, right, bottom);
    }

    protected virtual void OnMeasure(MeasureSpecification widthMeasureSpec, MeasureSpecification heightMeasureSpec)
    {
    }

    protected virtual void OnLayout(bool changed, LayoutLength left, LayoutLength top, LayoutLength right, LayoutLength bottom)
    {
    }

    /// <summary>Records the measured size; sizes come from Layout alone, so nothing reads it.</summary>
    protected void SetMeasuredDimensions(MeasuredSize measuredWidth, MeasuredSize measuredHeight)
    {
    }

    protected MeasuredSize ResolveSizeAndState(LayoutLength size, MeasureSpecification measureSpecification, MeasuredSize.StateType childMeasuredState) => new MeasuredSize(size, childMeasuredState);
}

public class LayoutGroup : LayoutItem
{
    /// <summary>One item per child view of the owner: the child's own Layout, else a plain item.</summary>
    protected IEnumerable<LayoutItem> LayoutChildren => Owner?.Children.Select(child => child.ItemForParent).ToArray() ?? Enumerable.Empty<LayoutItem>();
}

public class LinearLayout : LayoutGroup
{
    public enum Orientation { Horizontal, Vertical }

    public enum Alignment { Begin, Center, Bottom }

    public Orientation LinearOrientation { get; set; }
    public Alignment LinearAlignment { get; set; }
    public Size2D CellPadding { get; set; }
}

/// <summary>Holds its settings and the values it attaches to views; it moves no child.</summary>
public class FlexLayout : LayoutGroup
{
    public enum FlexDirection { Column, Row }

    public enum FlexJustification { FlexStart, Center, SpaceBetween }

    public enum AlignmentType { Auto, FlexStart, Center, Stretch }

    public enum PositionType { Relative, Absolute }

    public FlexDirection Direction { get; set; }
    public FlexJustification Justification { get; set; }
    public AlignmentType Alignment { get; set; }

    public static void SetFlexShrink(View view, float value) => view.Attached["FlexShrink"] = value;

    public static void SetFlexAlignmentSelf(View view, AlignmentType value) => view.Attached["FlexAlignmentSelf"] = value;

    public static void SetFlexPositionType(View view, PositionType value) => view.Attached["FlexPositionType"] = value;
}
