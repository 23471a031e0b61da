/*
 * Read-only view of a value paired with a change notification.
 */
namespace Widgets.Core;

public interface IBindableValue<T>
{
    T Value { get; }

    event Action Changed;
}
