/*
 * A plain last-in, first-out pool: sizes are ignored, so Pop returns the newest view whatever its
 * size and throws on an empty stack.
 */
namespace Widgets.Core;

public class WidgetViewCacheStack<TView> : IWidgetViewCache<TView> where TView : class
{
    private readonly Stack<TView> _items = new();

    public bool IsNotEmpty => _items.Count > 0;

    public TView Pop(int w, int h)
    {
        return _items.Pop();
    }

    public void Push(int width, int height, TView view)
    {
        _items.Push(view);
    }
}
