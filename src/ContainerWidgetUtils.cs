/*
 * Extension helpers that edit a container's children. Each edit builds a new collection and
 * assigns it to Widgets, so the change goes through WidgetsValue and its theme propagation.
 */
namespace Widgets.Core;

[Obsolete]
public static class ContainerWidgetUtils
{
    [Obsolete]
    public static AWidget GetChildAt(this ContainerWidget self, int index)
    {
        // An out-of-range index, including a negative one, returns null instead of throwing.
        return 0 <= index && index < self.Widgets.Count ? self.Widgets[index] : null;
    }

    // Methods adds or removes children with saving ThemeValue
    [Obsolete]
    public static void ClearChildren(this ContainerWidget self)
    {
        self.Widgets = null;
    }

    public static void AddChild(this ContainerWidget self, AWidget widget)
    {
        var list = self.Widgets.ToList();
        list.Add(widget);
        self.Widgets = list.ToImmutableList();
    }

    public static bool RemoveChild(this ContainerWidget self, AWidget widget)
    {
        // The filter compares by reference and drops every occurrence. For example, removing a
        // from [a, b, a] leaves [b] and returns true.
        var list = self.Widgets.Where(it => it != widget).ToList();
        var result = list.Count != self.Widgets.Count;
        if (result)
        {
            self.Widgets = list.ToImmutableList();
        }

        return result;
    }
}
