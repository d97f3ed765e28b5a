/*
 * Insets content by a margin width taken from MarginalViewGroupManager. Children go into an inner
 * view framed by four side views, with left and right in a horizontal row and top and bottom in a
 * vertical column around the content. On every relayout the side thickness becomes half of what
 * the window width leaves after the margin width, and that thickness is applied to all four sides.
 * Translucent overlays, added directly to this view, mark the left margin, the content and the
 * right margin for debugging; they stay hidden until IsDebugEnabled is set.
 */
namespace Tizen.Jetpack;

using global::System;
using global::System.ComponentModel;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

public class MarginalView : View
{
    /// <summary>
    /// Alpha of the debug overlays, so the page stays visible beneath them.
    /// </summary>
    private const float DebugOpacity = 0.4f;

    /// <summary>
    /// Actual parent of every view passed to Add and Remove.
    /// </summary>
    private readonly View marginalContentView;
    private readonly View sideLeft;
    private readonly View sideRight;
    private readonly View sideTop;
    private readonly View sideBottom;
    private View debugLeftMargin;
    private View debugMiddleContent;
    private View debugRightMargin;
    /// <summary>
    /// Content width last read from MarginalViewGroupManager; refreshed on each relayout.
    /// </summary>
    private int marginalWidth;

    public MarginalView() : base()
    {
        WidthSpecification = LayoutParamPolicies.MatchParent;
        HeightSpecification = LayoutParamPolicies.MatchParent;
        ClippingMode = ClippingModeType.ClipChildren;
        // Initial value only; RelayoutMarginalContentView reads it again.
        marginalWidth = MarginalViewGroupManager.GetMargin();

        var rootContainer = new View()
        {
            Layout = new LinearLayout
            {
                LinearOrientation = LinearLayout.Orientation.Horizontal
            },
            WidthSpecification = LayoutParamPolicies.MatchParent,
            HeightSpecification = LayoutParamPolicies.MatchParent
        };
        // Only the root container and the debug overlays are direct children; all other content
        // goes through Add.
        base.Add(rootContainer);

        var vContainer = new View()
        {
            Layout = new LinearLayout
            {
                LinearOrientation = LinearLayout.Orientation.Vertical,
            },
            WidthSpecification = LayoutParamPolicies.MatchParent,
            HeightSpecification = LayoutParamPolicies.MatchParent
        };

        marginalContentView = new View()
        {
            HeightSpecification = LayoutParamPolicies.MatchParent,
            WidthSpecification = LayoutParamPolicies.MatchParent
        };

        // Initial thickness only; each relayout resets it to the computed side width.
        sideTop = new View()
        {
            SizeHeight = 10.0f,
            BackgroundColor = Color.Red
        };
        sideBottom = new View()
        {
            SizeHeight = 10.0f,
            BackgroundColor = Color.Blue
        };

        vContainer.Add(sideTop);
        vContainer.Add(marginalContentView);
        vContainer.Add(sideBottom);

        sideLeft = new View()
        {
            SizeWidth = 10.0f,
            BackgroundColor = Color.Red
        };

        sideRight = new View()
        {
            SizeWidth = 10.0f,
            BackgroundColor = Color.Blue
        };
        // This order places the left side, the middle column and the right side from left to
        // right.
        rootContainer.Add(sideLeft);
        rootContainer.Add(vContainer);
        rootContainer.Add(sideRight);

        Relayout += OnRelayout;
        InitDebug();
    }

    /// <summary>
    /// Value from the latest relayout, or from construction before the first one.
    /// </summary>
    public int MarginalWidth => marginalWidth;

    /// <summary>
    /// Write-only and hidden from editor browsing; it shows or hides all three overlays together.
    /// </summary>
    [EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public bool IsDebugEnabled
    {
        set
        {
            if (value)
            {
                debugLeftMargin.Show();
                debugMiddleContent.Show();
                debugRightMargin.Show();
            }
            else
            {
                debugLeftMargin.Hide();
                debugMiddleContent.Hide();
                debugRightMargin.Hide();
            }
        }
    }

    /// <summary>
    /// Overridden so children land in the inset content view instead of beside the frame.
    /// </summary>
    public override void Add(View child)
    {
        marginalContentView.Add(child);
    }

    public override void Remove(View child)
    {
        marginalContentView.Remove(child);
    }

    private void OnRelayout(object sender, EventArgs e)
    {
        RelayoutMarginalContentView();
    }

    private void RelayoutMarginalContentView()
    {
        marginalWidth = MarginalViewGroupManager.GetMargin();
        // Uses the window width, not this view's width. Example: window 720 and margin 600 give
        // sides of 60; integer division drops a leftover unit for an odd difference, and a margin
        // wider than the window gives a negative result.
        int sideWidth = (Window.Instance.WindowSize.Width - marginalWidth) / 2;
        sideLeft.SizeWidth = sideWidth;
        sideRight.SizeWidth = sideWidth;
        // Top and bottom reuse the horizontal side width, so the content is inset equally on all
        // four sides.
        sideTop.SizeHeight = sideWidth;
        sideBottom.SizeHeight = sideWidth;
        RelayoutDebug(sideWidth, marginalWidth);
    }

    private void InitDebug()
    {
        // Overlays are created hidden; IsDebugEnabled shows them.
        debugLeftMargin = CreateDebugView(Color.Red, "LEFT\nMARGIN");
        debugMiddleContent = CreateDebugView(Color.Green, "MARGINAL\nCONTENT");
        debugRightMargin = CreateDebugView(Color.Blue, "RIGHT\nMARGIN");

        // Added with base.Add after the root container, so they bypass the content view instead of
        // being placed inside it.
        base.Add(debugLeftMargin);
        base.Add(debugMiddleContent);
        base.Add(debugRightMargin);
    }

    /// <summary>
    /// Needs the left margin and the content width. Each relayout calls it, so the overlays fit
    /// whenever debug is turned on.
    /// </summary>
    private void RelayoutDebug(int margin, int marginalWidth)
    {
        // Heights follow this view's current height; the three overlays tile from X = 0 to twice
        // the margin plus marginalWidth.
        debugLeftMargin.Position2D = new Position2D(0, 0);
        debugLeftMargin.Size2D = new Size2D(margin, Size2D.Height);

        debugMiddleContent.Position2D = new Position2D(margin, 0);
        debugMiddleContent.Size2D = new Size2D(marginalWidth, Size2D.Height);

        debugRightMargin.Position2D = new Position2D(margin + marginalWidth, 0);
        debugRightMargin.Size2D = new Size2D(margin, Size2D.Height);
    }

    /// <summary>
    /// Builds a hidden, translucent coloured box with a small centred multi-line label; clipping
    /// keeps the text inside the box.
    /// </summary>
    internal static View CreateDebugView(Color color, string text)
    {
        View label = new TextLabel(text)
        {
            PointSize = 3,
            TextColor = Color.Black,
            PositionUsesPivotPoint = true,
            PivotPoint = Tizen.NUI.Position.PivotPointCenter,
            ParentOrigin = Position.ParentOriginCenter,
            HorizontalAlignment = HorizontalAlignment.Center,
            MultiLine = true
        };

        var debugView = new View()
        {
            BackgroundColor = color,
            Opacity = DebugOpacity,
            ClippingMode = ClippingModeType.ClipChildren,
        };

        debugView.Add(label);
        debugView.Hide();

        return debugView;
    }
}
