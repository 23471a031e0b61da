/*
 * Holds a value and raises Changed only when a set stores something that the default equality
 * comparer finds different; setting an equal value is ignored.
 */
namespace Widgets.Core;

public class BindableValue<T> : IBindableValue<T>
{
    private T _value;

    public BindableValue(T value)
    {
        _value = value;
    }

    public event Action Changed;

    public virtual T Value
    {
        get => _value;
        set
        {
            if (EqualityComparer<T>.Default.Equals(_value, value))
            {
                return;
            }

            _value = value;
            // Raised after the store, so handlers reading Value see the new value.
            Changed?.Invoke();
        }
    }
}
