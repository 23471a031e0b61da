/*
 * A leaf widget that draws itself as visual units. OnVisual builds the units for a given size, and
 * InvalidateVisual signals that the drawing must be redone.
 */
namespace Widgets.Core;

public class CanvasWidget : AWidget
{
    public override IEnumerable<AWidget> InnerWidgets => Array.Empty<AWidget>();

    protected override bool PropogateTheme => false;

    public void InvalidateVisual()
    {
        // A fresh object never equals the previous value, so every call stores a different value
        // in VisualValue.
        VisualValue.Value = new object();
    }

    public BindableValue<object> VisualValue = new(default);

    public Func<double, double, IEnumerable<AVisualUnit>> OnVisualFunc { get; set; }

    public virtual IEnumerable<AVisualUnit> OnVisual(double width, double height)
    {
        // With no OnVisualFunc set, the canvas yields no units instead of null.
        return OnVisualFunc?.Invoke(width, height) ?? Enumerable.Empty<AVisualUnit>();
    }
}
