/*
 * A widget that holds an ordered collection of children in WidgetsValue and turns theme
 * propagation on. Whenever the collection is replaced, every child is given the container's
 * current theme. It also carries gestures and two context menus with their callbacks.
 */
namespace Widgets.Core;

public class ContainerWidget : AWidget
{
    public readonly BindableValue<WidgetCollection> WidgetsValue =
        new ValidatableBindableValue<WidgetCollection>(v => v ?? WidgetCollection.Empty, null);

    public override string ToString() => $"{base.ToString()}, count:{Widgets.Count}";

    public override IEnumerable<AWidget> InnerWidgets => WidgetsValue.Value;

    protected override bool PropogateTheme => true;

    public ContainerWidget()
    {
        // This keeps newly added children in line with the container's theme without waiting for a
        // theme change.
        WidgetsValue.Changed += PropogateThemeToInnerWidgets;
    }

    public WidgetCollection Widgets
    {
        get => WidgetsValue.Value;
        set => WidgetsValue.Value = value;
    }

    public List<AGesture> Gestures { get; } = new();

    public readonly BindableCallback ShowContextMenu = new();

    public readonly BindableCallback ShowBottomContextMenu = new();

    public MenuItem ContextMenu { get; set; }

    public MenuItem BottomContextMenu { get; set; }
}
