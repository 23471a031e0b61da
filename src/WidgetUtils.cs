/*
 * Extension helpers for searching the widget tree and for subscribing to bindable values. FindById
 * searches depth first from a widget through InnerWidgets. The Subscribe methods attach a handler
 * to Changed and return, or add to a CompositeDisposable, an IDisposable that removes that same
 * delegate when disposed. The variants differ in whether the handler gets the current value and
 * whether it also runs once straight away.
 */
using Widgets.Core.Utils;

namespace Widgets.Core;

public static class WidgetUtils
{
    public static T FindById<T>(this AWidget self, string id)
        where T : AWidget
    {
        // The widget itself is checked before its children, so an ancestor wins over a descendant
        // with the same id. A match that is not a T is skipped, but its subtree is still searched.
        if (self.Id == id)
        {
            if (self is T widget)
            {
                return widget;
            }
        }

        foreach (var innerWidget in self.InnerWidgets)
        {
            var widget = innerWidget.FindById<T>(id);
            if (widget != null)
            {
                return widget;
            }
        }

        return default;
    }

    // Disposable

    public static void Subscribe<T>(this BindableValue<T> value, Action action,
        CompositeDisposable disposable)
    {
        disposable.Add(value.Subscribe(action));
    }

    public static IDisposable Subscribe<T>(this IBindableValue<T> value, Action action)
    {
        value.Changed += action;
        return new DisposableAction(() => value.Changed -= action);
    }

    public static void Subscribe<T>(this IBindableValue<T> value, Action<T> action,
        CompositeDisposable disposable)
    {
        disposable.Add(value.Subscribe(action));
    }

    public static IDisposable Subscribe<T>(this IBindableValue<T> value, Action<T> action)
    {
        // The wrapper lambda is kept in a variable so disposal removes exactly the delegate that
        // was added.
        var callback = () => action(value.Value);
        value.Changed += callback;
        return new DisposableAction(() => value.Changed -= callback);
    }

    public static IDisposable SubscribeToValue<T>(this IBindableValue<T> value, Action<T> action)
    {
        var initialized = false;
        var callback = () =>
        {
            initialized = true;
            action(value.Value);
        };
        value.Changed += callback;
        // The callback runs at once unless Changed already fired it during the subscription, so
        // the action sees the current value once at the start.
        if (!initialized)
        {
            callback();
        }

        return new DisposableAction(() => value.Changed -= callback);
    }

    public static IDisposable SubscribeToChanges<T>(this IBindableValue<T> value, Action action)
    {
        // The value is discarded, so the action only learns that a change happened.
        return value.SubscribeToChanges(_ => { action(); });
    }

    public static IDisposable SubscribeToChanges<T>(this IBindableValue<T> value, Action<T> action)
    {
        var initialized = false;
        value.Changed += Callback;
        // initialized is false only during the += call, so a notification raised while subscribing
        // is ignored and only later changes reach the action.
        initialized = true;
        return new DisposableAction(() => value.Changed -= Callback);

        void Callback()
        {
            if (initialized)
            {
                action(value.Value);
            }
        }
    }
}
