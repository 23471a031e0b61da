/*
 * Runs the given action whenever Dispose is called, wrapping a callback as an IDisposable.
 */
namespace Widgets.Core.Utils;

public class DisposableAction : IDisposable
{
    private readonly Action _action;

    public DisposableAction(Action action)
    {
        _action = action;
    }

    public void Dispose()
    {
        _action();
    }
}
