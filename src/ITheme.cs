/*
 * Contract for styling a widget by a style id, which the tests show may be null.
 */
namespace Widgets.Core;

public interface ITheme
{
    void Apply(AWidget widget, string styleId);
}
