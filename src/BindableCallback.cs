/*
 * Wraps a parameterless event; Invoke with no handlers does nothing.
 */
namespace Widgets.Core;

public class BindableCallback
{
    public event Action Invoked;

    public void Invoke()
    {
        Invoked?.Invoke();
    }
}
