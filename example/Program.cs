/*
 * Builds a widget tree, logs each size change of the toolbar, then themes the tree, adds a child
 * and sets the toolbar height. SizeTheme takes the toolbar from (0, 0) to (200, 40), and the new
 * height then makes it (200, 48), so two size lines are expected. The tree is then printed two
 * spaces deeper per level, and a view is cached for each of the root's two direct children, keyed
 * by its integer size.
 */
using Widgets.Core;

namespace Example;

public static class Program
{
    public static void Main()
    {
        var root = new ContainerWidget
        {
            Id = "root",
            Widgets = (
                new CanvasWidget { Id = "chart", StyleId = "large" },
                new ContainerWidget
                {
                    Id = "toolbar",
                    StyleId = "bar",
                    Widgets = (
                        new CanvasWidget { Id = "save", StyleId = "small" },
                        new CanvasWidget { Id = "open", StyleId = "small" }),
                }),
        };

        var toolbar = root.FindById<ContainerWidget>("toolbar");
        using var subscription = toolbar.SizeValue.SubscribeToChanges(
            size => Console.WriteLine($"toolbar size changed to ({size.X}, {size.Y})"));

        root.Theme = new SizeTheme();
        toolbar.AddChild(new CanvasWidget { Id = "print", StyleId = "small" });
        toolbar.Height = 48;

        Console.WriteLine();
        Print(root, "");

        var cache = new WidgetViewCacheListLimit<string>();
        foreach (var widget in root.Widgets)
        {
            cache.Push((int)widget.Width, (int)widget.Height, $"view of {widget.Id}");
        }

        Console.WriteLine();
        // Chart is 200x100 and toolbar 200x48, so the nearest entry to 200x50 is the toolbar view.
        Console.WriteLine($"cached view for 200x50: {cache.Pop(200, 50)}");
    }

    private static void Print(AWidget widget, string indent)
    {
        Console.WriteLine(indent + widget);
        foreach (var innerWidget in widget.InnerWidgets)
        {
            Print(innerWidget, indent + "  ");
        }
    }
}
