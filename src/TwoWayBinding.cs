/*
 * Keeps a view in sync with a bindable value on a widget that can itself be swapped out. When the
 * widget holder changes, the binding unhooks the old value and hooks the one that valueGetter
 * picks from the new widget. Value changes go to the view through toViewSetter, and
 * SetValueFromView writes view input back. One shared _inProgress flag makes a write in either
 * direction ignore the echo it causes in the other direction.
 */
namespace Widgets.Core;

public class TwoWayBinding<TWidget, TValue>
    where TWidget : AWidget
{
    public TwoWayBinding(BindableValue<TWidget> widget,
        Func<TWidget, BindableValue<TValue>> valueGetter, Action<TValue> toViewSetter)
    {
        _widget = widget;
        _valueGetter = valueGetter;
        _toViewSetter = toViewSetter;
        // Only later changes are seen: a widget already in the holder at construction is not
        // hooked until the holder changes again.
        widget.Changed += OnWidgetChanged;
    }

    private readonly BindableValue<TWidget> _widget;
    private readonly Func<TWidget, BindableValue<TValue>> _valueGetter;
    private readonly Action<TValue> _toViewSetter;
    private BindableValue<TValue> _value;
    private bool _inProgress;

    private void OnWidgetChanged()
    {
        // The old value is unhooked first, so a replaced widget no longer pushes updates to the
        // view.
        if (_value != null)
        {
            _value.Changed -= OnValueChanged;
            _value = null;
        }

        if (_widget.Value == null)
        {
            return;
        }

        _value = _valueGetter(_widget.Value);
        _value.Changed += OnValueChanged;
    }

    private void OnValueChanged()
    {
        // This drops the notification raised by SetValueFromView's own write, so the view is not
        // set back to the value it just produced.
        if (_inProgress)
        {
            return;
        }

        _inProgress = true;
        try
        {
            _toViewSetter(_value.Value);
        }
        finally
        {
            _inProgress = false;
        }
    }

    public void SetValueFromView(TValue value)
    {
        if (_inProgress)
        {
            return;
        }

        _inProgress = true;
        try
        {
            // Before any widget is bound, view input is dropped. The finally block still clears
            // the flag.
            if (_value == null)
            {
                return;
            }

            _value.Value = value;
        }
        finally
        {
            _inProgress = false;
        }
    }
}
