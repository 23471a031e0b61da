/*
 * A pool of views keyed by pixel size that prefers the most recently pushed view. If the newest
 * item's size differs from the request, Pop looks back over the newest 15 items for an exact
 * match. Failing that, it takes the one closest by the summed width and height difference. On an
 * empty cache the list indexer throws, so callers check IsNotEmpty first.
 */
namespace Widgets.Core;

public class WidgetViewCacheListLimit<TView> : IWidgetViewCache<TView>
    where TView : class
{
    private readonly List<CacheItem> _items = new();

    private readonly int _limit = 15;

    public bool IsNotEmpty => _items.Count > 0;

    public TView Pop(int w, int h)
    {
        var index = _items.Count - 1;
        var result = _items[index];
        if (result.Width != w || result.Height != h)
        {
            // limitIndex bounds the scan to the newest items. For example, with 20 items
            // limitIndex is 5, and i runs from 18 down to 5, so items 5 to 19 are considered, 15
            // in all, counting the newest one.
            var limitIndex = _items.Count - _limit;

            if (limitIndex < 0)
            {
                limitIndex = 0;
            }

            var distance = Math.Abs(result.Width - w) + Math.Abs(result.Height - h);
            for (var i = _items.Count - 2; i >= limitIndex; i--)
            {
                var item = _items[i];
                if (item.Width == w && item.Height == h)
                {
                    _items.RemoveAt(i);
                    return item.View;
                }

                var d = Math.Abs(item.Width - w) + Math.Abs(item.Height - h);
                // The strict comparison keeps the newer item when two are equally close.
                if (d < distance)
                {
                    distance = d;
                    index = i;
                    result = item;
                }
            }
        }

        _items.RemoveAt(index);

        return result.View;
    }

    public void Push(int width, int height, TView view)
    {
        _items.Add(new CacheItem(width, height, view));
    }


    private readonly struct CacheItem
    {
        public readonly int Width;
        public readonly int Height;
        public readonly TView View;

        public CacheItem(int width, int height, TView view)
        {
            Width = width;
            Height = height;
            View = view;
        }
    }
}
