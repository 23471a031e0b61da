/*
 * A pool of views kept sorted by width, then height, then push order. With more than 15 items, Pop
 * looks only at the neighbours of the requested size in that order: the smallest item at or above
 * it and the largest below it. It returns whichever is closer by summed width and height
 * difference. With fewer items it scans them all for an exact match or the closest one.
 */
namespace Widgets.Core;

public class WidgetViewCacheSortedSet<TView> : IWidgetViewCache<TView>
    where TView : class
{
    private readonly SortedSet<CacheItem> _items =
        new(Comparer<CacheItem>.Create(OnCompare));

    private readonly int _limit = 15;

    /// <summary>
    /// Each push gets a distinct Order starting at 1, so views of the same size are not treated as
    /// duplicates by the set's comparer.
    /// </summary>
    private long _pushed;

    public bool IsNotEmpty => _items.Count > 0;

    private static int OnCompare(CacheItem a, CacheItem b)
    {
        var value = a.Width.CompareTo(b.Width);
        value = value != 0 ? value : a.Height.CompareTo(b.Height);
        return value != 0 ? value : a.Order.CompareTo(b.Order);
    }

    public TView Pop(int w, int h)
    {
        if (_items.Count > _limit)
        {
            var candidates = new List<CacheItem>();

            // The bound (w, h) has Order 0 and so sorts below every stored item of that size. For
            // example, with (10,10), (20,5) and (20,30) held and a request of (20,10), above.Min
            // is (20,30) and below.Max is (20,5). Their distances are 20 and 5, so (20,5) is
            // chosen.
            var above = _items.GetViewBetween(
                new CacheItem(w, h, null),
                new CacheItem(int.MaxValue, int.MaxValue, null));
            var below = _items.GetViewBetween(
                new CacheItem(int.MinValue, int.MinValue, null),
                new CacheItem(w, h, null));

            if (above.Count > 0)
            {
                candidates.Add(above.Min);
            }

            if (below.Count > 0)
            {
                candidates.Add(below.Max);
            }

            var best = GetBest(candidates, w, h);
            _items.Remove(best);
            return best.View;
        }

        {
            // A full scan walks the items in sorted order, so an exact match returns the oldest
            // view of that size.
            var best = GetBest(_items, w, h);
            _items.Remove(best);
            return best.View;
        }
    }

    public void Push(int width, int height, TView view)
    {
        _items.Add(new CacheItem(width, height, view, ++_pushed));
    }

    private static CacheItem GetBest(IEnumerable<CacheItem> items, int w, int h)
    {
        // A null View marks that nothing has been chosen yet. When there are no items, this empty
        // item is returned, Remove finds nothing, and Pop yields null.
        var best = new CacheItem(0, 0, null);
        foreach (var cacheItem in items)
        {
            if (cacheItem.Width == w && cacheItem.Height == h)
            {
                return cacheItem;
            }

            if (best.View == null)
            {
                best = cacheItem;
            }
            else
            {
                // The strict comparison keeps the item that comes earlier in sort order when two
                // are equally close.
                if (Math.Abs(cacheItem.Width - w) + Math.Abs(cacheItem.Height - h) <
                    Math.Abs(best.Width - w) + Math.Abs(best.Height - h))
                {
                    best = cacheItem;
                }
            }
        }

        return best;
    }

    private readonly struct CacheItem
    {
        public readonly int Width;
        public readonly int Height;
        public readonly TView View;
        public readonly long Order;

        public CacheItem(int width, int height, TView view, long order = 0)
        {
            Width = width;
            Height = height;
            View = view;
            Order = order;
        }
    }
}
