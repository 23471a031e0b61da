/*
 * Base for all widgets. Each styling and layout property lives in a BindableValue, so other code
 * can watch it for changes, and the plain properties read and write those values. A change to
 * either the theme or the style id applies the theme to this widget with the current style id.
 * When a subclass turns on PropogateTheme, the same theme is then assigned to each inner widget,
 * and each child applies it to itself in turn. X, Y, Width and Height each assign a whole new
 * Vector2 that keeps the other component.
 */
namespace Widgets.Core;

public abstract class AWidget
{
    public readonly BindableValue<ITheme> ThemeValue = new(default);

    public readonly BindableValue<string> StyleIdValue = new(default);

    public readonly BindableValue<bool> VisibleValue = new(true);

    public readonly BindableValue<Vector2> PositionValue = new(default);

    public readonly BindableValue<Vector2> SizeValue = new(default);

    public readonly LayoutConstraints Constraints = new();

    /// <summary>
    /// Empty by default. Theme propagation and FindById walk the tree through this property, so
    /// containers must override it to expose their children.
    /// </summary>
    public virtual IEnumerable<AWidget> InnerWidgets => Array.Empty<AWidget>();

    public ITheme Theme
    {
        get => ThemeValue.Value;
        set => ThemeValue.Value = value;
    }

    public string StyleId
    {
        get => StyleIdValue.Value;
        set => StyleIdValue.Value = value;
    }

    public string Id { get; set; }

    public bool Visible
    {
        get => VisibleValue.Value;
        set => VisibleValue.Value = value;
    }

    public Vector2 Position
    {
        get => PositionValue.Value;
        set => PositionValue.Value = value;
    }

    public float X
    {
        get => PositionValue.Value.X;
        // The X setter builds the new position from the current Y, so the stored value is replaced
        // as a whole rather than changed in place.
        set => PositionValue.Value = (value, PositionValue.Value.Y);
    }

    public float Y
    {
        get => PositionValue.Value.Y;
        set => PositionValue.Value = (PositionValue.Value.X, value);
    }

    public Vector2 Size
    {
        get => SizeValue.Value;
        set => SizeValue.Value = value;
    }

    public float Width
    {
        get => SizeValue.Value.X;
        set => SizeValue.Value = (value, SizeValue.Value.Y);
    }

    public float Height
    {
        get => SizeValue.Value.Y;
        set => SizeValue.Value = (SizeValue.Value.X, value);
    }

    public AWidget()
    {
        // Both subscriptions are added after the field initializers have run, so the default theme
        // and style id are never applied. Only later assignments trigger OnThemeChanged.
        StyleIdValue.Changed += OnThemeChanged;
        ThemeValue.Changed += OnThemeChanged;
    }

    public override string ToString() =>
        $"{GetType().Name} id:'{Id}', pos:({Position.X}, {Position.Y}), size:({Size.X}, {Size.Y})";

    private void OnThemeChanged()
    {
        // Theme is null until one is assigned. In that case only the propagation step below does
        // anything.
        Theme?.Apply(this, StyleIdValue.Value);
        PropogateThemeToInnerWidgets();
    }

    protected virtual bool PropogateTheme => false;

    protected void PropogateThemeToInnerWidgets()
    {
        if (!PropogateTheme)
        {
            return;
        }

        foreach (var widget in this.InnerWidgets)
        {
            // Assigning the child's Theme reaches that child's own OnThemeChanged through its
            // ThemeValue. This carries the theme down the whole subtree, and a null theme is
            // pushed down in the same way.
            widget.Theme = Theme;
        }
    }
}
