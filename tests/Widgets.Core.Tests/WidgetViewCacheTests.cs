/*
 * Checks the view caches. The stack pops the last pushed view whatever size is asked. The list and
 * sorted-set caches pop an exact size if present, else the nearest, and take each duplicate once.
 * The list cache looks only at its fifteen most recent views, and the sorted set, past fifteen
 * views, picks between the neighbours of the requested size.
 */
namespace Widgets.Core.Tests;

public class WidgetViewCacheTests
{
    [Fact]
    public void StackPopsTheLastPushed()
    {
        var cache = new WidgetViewCacheStack<string>();
        cache.Push(1, 1, "first");
        cache.Push(50, 50, "second");

        // The requested 1x1 is ignored, and the 50x50 pushed last comes out first.
        Assert.Equal("second", cache.Pop(1, 1));
        Assert.Equal("first", cache.Pop(1, 1));
        Assert.False(cache.IsNotEmpty);
    }

    [Theory]
    [InlineData(typeof(WidgetViewCacheListLimit<string>))]
    [InlineData(typeof(WidgetViewCacheSortedSet<string>))]
    public void PopsTheExactSizeElseTheNearest(Type type)
    {
        var cache = (IWidgetViewCache<string>)Activator.CreateInstance(type);
        cache.Push(10, 10, "small");
        cache.Push(20, 20, "middle");
        cache.Push(50, 50, "large");
        cache.Push(50, 50, "large");

        Assert.Equal("small", cache.Pop(10, 10));
        // 20x20 is the nearest to 22x19.
        Assert.Equal("middle", cache.Pop(22, 19));
        // Only the two 50x50 views remain, so each zero-size pop takes one.
        Assert.Equal("large", cache.Pop(0, 0));
        Assert.Equal("large", cache.Pop(0, 0));
        Assert.False(cache.IsNotEmpty);
    }

    [Fact]
    public void ListLimitLooksOnlyAtItsLastFifteenViews()
    {
        var cache = new WidgetViewCacheListLimit<string>();
        cache.Push(10, 10, "old");
        for (var i = 0; i < 14; i++)
        {
            cache.Push(100 + i, 100, $"recent {i}");
        }

        // With fifteen views, "old" is still the oldest of the last fifteen and matches exactly.
        Assert.Equal("old", cache.Pop(10, 10));

        cache.Push(10, 10, "old");
        for (var i = 0; i < 15; i++)
        {
            cache.Push(100 + i, 100, $"recent {i}");
        }

        // The cache now holds thirty views, so "old" is sixteenth from the end and unseen; the
        // nearest of the last fifteen, 100x100, wins.
        Assert.Equal("recent 0", cache.Pop(10, 10));
    }

    [Fact]
    public void SortedSetPastFifteenViewsPicksBetweenTheNeighbours()
    {
        var cache = new WidgetViewCacheSortedSet<string>();
        cache.Push(0, 0, "below");
        cache.Push(9, 0, "above");
        cache.Push(12, 100, "nearest");
        for (var i = 0; i < 12; i++)
        {
            cache.Push(100 + i, 0, $"far {i}");
        }

        // There are exactly fifteen views, so the full search finds the exact height match at
        // 12x100.
        Assert.Equal("nearest", cache.Pop(5, 100));

        cache.Push(12, 100, "nearest");
        cache.Push(200, 0, "one more");

        // There are sixteen views now. The widths 0 and 9 of below and above bracket 5, and above
        // is expected although nearest still matches the height exactly.
        Assert.Equal("above", cache.Pop(5, 100));
    }
}
