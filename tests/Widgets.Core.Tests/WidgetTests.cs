/*
 * Exercises widget behaviour: geometry written through PositionValue and SizeValue, theme
 * propagation to children, adding, removing and finding children, subscriptions that end on
 * disposal, a two-way binding that follows its bound widget, canvas invalidation and drawing, and
 * the context-menu callback. Each test builds its own widgets, so no state is shared between
 * tests.
 */
#pragma warning disable CS0612 // GetChildAt and ClearChildren are obsolete, but still offered
using Widgets.Core.Utils;

namespace Widgets.Core.Tests;

public class WidgetTests
{
    [Fact]
    public void GeometryWritesThroughValuesAndRaisesOnlyOnChange()
    {
        var widget = new CanvasWidget { Id = "canvas" };
        var changes = 0;
        widget.PositionValue.Changed += () => changes++;
        widget.SizeValue.Changed += () => changes++;

        // X and Y each change PositionValue once, and Width and Height each change SizeValue once;
        // the repeated Height of 4 is equal and adds nothing, giving 4.
        widget.X = 1;
        widget.Y = 2;
        widget.Width = 3;
        widget.Height = 4;
        widget.Height = 4;

        Assert.Equal(4, changes);
        Assert.Equal(new Vector2(1, 2), widget.PositionValue.Value);
        Assert.Equal(new Vector2(3, 4), widget.SizeValue.Value);
        Assert.Equal("CanvasWidget id:'canvas', pos:(1, 2), size:(3, 4)", widget.ToString());
        // The count gives the number of children, here the one canvas.
        Assert.Equal("ContainerWidget id:'root', pos:(0, 0), size:(0, 0), count:1",
            new ContainerWidget { Id = "root", Widgets = widget }.ToString());
    }

    [Fact]
    public void ThemeIsAppliedByStyleIdAndHandedToChildren()
    {
        var theme = new RecordingTheme();
        var child = new CanvasWidget();
        var container = new ContainerWidget { StyleId = "panel", Widgets = child };

        // Expected order: the container is styled with "panel", then the existing child with its
        // null style; setting the child's StyleId styles it again, and AddChild passes the theme
        // to the new child and styles it.
        container.Theme = theme;
        child.StyleId = "button";
        var late = new CanvasWidget { StyleId = "late" };
        container.AddChild(late);

        Assert.Equal(new (AWidget, string)[]
        {
            (container, "panel"), (child, null), (child, "button"), (late, "late"),
        }, theme.Applied);
        Assert.Same(theme, late.Theme);
    }

    [Fact]
    public void ChildrenAreAddedRemovedFoundAndCleared()
    {
        var first = new CanvasWidget();
        var second = new CanvasWidget();
        var container = new ContainerWidget();
        // An empty container holds the shared Empty instance, and clearing returns to that same
        // instance.
        Assert.Same(WidgetCollection.Empty, container.Widgets);

        container.AddChild(first);
        container.AddChild(second);
        Assert.Same(second, container.GetChildAt(1));
        // Indexes past the end or below zero give null instead of throwing.
        Assert.Null(container.GetChildAt(2));
        Assert.Null(container.GetChildAt(-1));

        Assert.True(container.RemoveChild(first));
        // Removing a widget that is no longer present returns false.
        Assert.False(container.RemoveChild(first));
        Assert.Equal(new AWidget[] { second }, container.Widgets);

        container.ClearChildren();
        Assert.Same(WidgetCollection.Empty, container.Widgets);
    }

    [Fact]
    public void FindByIdMatchesIdAndType()
    {
        var button = new CanvasWidget { Id = "button" };
        // The button sits one container down, so FindById must search nested children.
        var root = new ContainerWidget { Id = "root", Widgets = new ContainerWidget { Widgets = button } };

        Assert.Same(button, root.FindById<CanvasWidget>("button"));
        Assert.Same(button, root.FindById<AWidget>("button"));
        // A matching id with the wrong type gives null.
        Assert.Null(root.FindById<ContainerWidget>("button"));
        Assert.Null(root.FindById<AWidget>("missing"));
    }

    [Fact]
    public void SubscriptionsCallUntilDisposed()
    {
        var widget = new CanvasWidget();
        var calls = new List<string>();
        var disposable = new CompositeDisposable();

        // Subscribe registers its disposal with the passed CompositeDisposable; the other two hand
        // back a disposable to add.
        widget.SizeValue.Subscribe(() => calls.Add("size"), disposable);
        disposable.Add(widget.VisibleValue.SubscribeToValue(v => calls.Add($"value {v}")));
        disposable.Add(widget.VisibleValue.SubscribeToChanges(v => calls.Add($"change {v}")));
        widget.Width = 1;
        widget.Visible = false;
        disposable.Dispose();
        widget.Width = 2;
        widget.Visible = true;

        // Trace: SubscribeToValue calls at once with True, Width 1 gives "size", Visible false
        // gives the value call and then the change call in subscription order, and after Dispose
        // nothing fires.
        Assert.Equal(new[] { "value True", "size", "value False", "change False" }, calls);
    }

    [Fact]
    public void TwoWayBindingFollowsTheBoundWidget()
    {
        var first = new CanvasWidget();
        var second = new CanvasWidget();
        var bound = new BindableValue<CanvasWidget>(null);
        var toView = new List<Vector2>();
        // The binding follows whichever widget bound holds and pushes that widget's size changes
        // to toView.
        var binding = new TwoWayBinding<CanvasWidget, Vector2>(bound, w => w.SizeValue, toView.Add);

        bound.Value = first;
        first.Width = 5;
        // A value from the view is written to the bound widget and not echoed back into toView.
        binding.SetValueFromView((7, 8));
        Assert.Equal(new Vector2(7, 8), first.Size);

        bound.Value = second;
        first.Width = 1;
        second.Width = 2;
        // Binding a widget pushes nothing, and after rebinding first's changes are ignored, so
        // only (5, 0) and (2, 0) arrive.
        Assert.Equal(new Vector2[] { (5, 0), (2, 0) }, toView);
    }

    [Fact]
    public void CanvasRaisesOnInvalidateAndDrawsItsUnits()
    {
        var canvas = new CanvasWidget();
        var invalidated = 0;
        canvas.VisualValue.Changed += () => invalidated++;
        canvas.InvalidateVisual();
        canvas.InvalidateVisual();
        // Each InvalidateVisual raises Changed even though nothing else changed, so two calls
        // count two.
        Assert.Equal(2, invalidated);

        // Without OnVisualFunc no units are drawn; with it, the requested width and height pass
        // through, so the line's height is 20.
        Assert.Empty(canvas.OnVisual(10, 20));
        canvas.OnVisualFunc = (w, h) => new[] { new Line(w, h) };
        Assert.Equal(20, Assert.IsType<Line>(Assert.Single(canvas.OnVisual(10, 20))).Height);
    }

    [Fact]
    public void ShowContextMenuRunsTheBoundHandler()
    {
        var container = new ContainerWidget();
        // Invoking with no handlers must not throw.
        container.ShowContextMenu.Invoke();

        var shown = 0;
        container.ShowContextMenu.Invoked += () => shown++;
        container.ShowContextMenu.Invoke();
        Assert.Equal(1, shown);
    }

    private class RecordingTheme : ITheme
    {
        /// <summary>
        /// Records every Apply call in order for the assertion on the sequence of styled widgets.
        /// </summary>
        public readonly List<(AWidget, string)> Applied = new();

        public void Apply(AWidget widget, string styleId)
        {
            Applied.Add((widget, styleId));
        }
    }

    /// <summary>
    /// Minimal visual unit that keeps the size OnVisualFunc gives it.
    /// </summary>
    private class Line : AVisualUnit
    {
        public Line(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }

        public double Height { get; }
    }
}
