/*
 * Checks how WidgetCollection is built and compared: tuples, arrays, lists, immutable lists and
 * nested collections all keep their order, equality needs the same widgets in the same order, and
 * a container raises no change when handed an equal collection.
 */
using System.Collections.Immutable;

namespace Widgets.Core.Tests;

public class WidgetCollectionTests
{
    private readonly AWidget _a = new CanvasWidget();
    private readonly AWidget _b = new CanvasWidget();
    private readonly AWidget _c = new CanvasWidget();

    [Fact]
    public void EveryFormKeepsTheOrder()
    {
        var expected = new[] { _a, _b, _c };
        // A single widget converts to a collection, so a tuple can end in one and it is flattened
        // in place.
        WidgetCollection tail = _c;

        Assert.Equal(expected, (WidgetCollection)(_a, _b, _c));
        Assert.Equal(expected, (WidgetCollection)new[] { _a, _b, _c });
        Assert.Equal(expected, (WidgetCollection)new List<AWidget> { _a, _b, _c });
        Assert.Equal(expected, (WidgetCollection)ImmutableList.Create(_a, _b, _c));
        Assert.Equal(expected, (WidgetCollection)(_a, (WidgetCollection)(_b, _c)));
        Assert.Equal(expected, (WidgetCollection)(_a, _b, tail));
        // Repeats are kept, so six entries come out.
        Assert.Equal(new[] { _a, _b, _c, _a, _b, _c }, (WidgetCollection)(_a, _b, _c, _a, _b, tail));
    }

    [Fact]
    public void EqualOnlyForTheSameWidgetsInTheSameOrder()
    {
        WidgetCollection collection = (_a, _b);

        Assert.True(collection.Equals((WidgetCollection)(_a, _b)));
        Assert.False(collection.Equals((WidgetCollection)(_b, _a)));
        Assert.False(collection.Equals((WidgetCollection)(_a, _b, _c)));
        // A fresh CanvasWidget with the same defaults still counts as a different widget.
        Assert.False(collection.Equals((WidgetCollection)(_a, new CanvasWidget())));
    }

    [Fact]
    public void SettingAnEqualCollectionRaisesNothing()
    {
        var container = new ContainerWidget { Widgets = (_a, _b) };
        var changes = 0;
        container.WidgetsValue.Changed += () => changes++;

        // Trace: the array equals (_a, _b) and raises nothing, null raises the one change, and
        // Empty raises nothing after it, so null is expected to end up equal to Empty.
        container.Widgets = new[] { _a, _b };
        container.Widgets = null;
        container.Widgets = WidgetCollection.Empty;

        Assert.Equal(1, changes);
    }
}
