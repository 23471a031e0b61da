namespace Widgets.Core;

public class WidgetViewCacheSortedSet<TView> : IWidgetViewCache<TView>
    where TView : class
{
    private readonly SortedSet<CacheItem> _items =
        new(Comparer<CacheItem>.Create(OnCompare));

    private readonly int _limit = 15;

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
            var ss = new List<CacheItem>();

            var aa = _items.GetViewBetween(
                new CacheItem(w, h, null),
                new CacheItem(int.MaxValue, int.MaxValue, null));
            var bb = _items.GetViewBetween(
                new CacheItem(int.MinValue, int.MinValue, null),
                new CacheItem(w, h, null));

            if (aa.Count > 0)
            {
                ss.Add(aa.Min);
            }

            if (bb.Count > 0)
            {
                ss.Add(bb.Max);
            }

            var r = GetBest(ss, w, h);
            _items.Remove(r);
            return r.View;
        }

        {
            var r = GetBest(_items, w, h);
            _items.Remove(r);
            return r.View;
        }
    }

    public void Push(int width, int height, TView view)
    {
        _items.Add(new CacheItem(width, height, view, ++_pushed));
    }

    private static CacheItem GetBest(IEnumerable<CacheItem> items, int w, int h)
    {
        var res = new CacheItem(0, 0, null);
        foreach (var cacheItem in items)
        {
            if (cacheItem.Width == w && cacheItem.Height == h)
            {
                return cacheItem;
            }

            if (res.View == null)
            {
                res = cacheItem;
            }
            else
            {
                if (Math.Abs(cacheItem.Width - w) + Math.Abs(cacheItem.Height - h) <
                    Math.Abs(res.Width - w) + Math.Abs(res.Height - h))
                {
                    res = cacheItem;
                }
            }
        }

        return res;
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
