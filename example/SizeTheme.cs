using Widgets.Core;

namespace Example;

// Sizes each widget by its StyleId; a widget with another style keeps its size.
public class SizeTheme : ITheme
{
    public void Apply(AWidget widget, string styleId)
    {
        // An unknown or null style assigns the current size back, which raises no change.
        widget.Size = styleId switch
        {
            "large" => new Vector2(200, 100),
            "bar" => new Vector2(200, 40),
            "small" => new Vector2(24, 24),
            _ => widget.Size,
        };
    }
}
