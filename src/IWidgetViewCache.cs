/*
 * Contract for storing views under a width and height and taking one back.
 */
namespace Widgets.Core;

public interface IWidgetViewCache<TView>
{
    bool IsNotEmpty { get; }

    TView Pop(int w, int h);

    void Push(int width, int height, TView view);
}
