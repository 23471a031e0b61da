/*
 * A read-only, ordered list of widgets with implicit conversions from lists, arrays, single
 * widgets and tuples, so a set of children can be written as a tuple literal. The constructor
 * copies the input into its own list, or uses a shared empty array when the input is null or has
 * no elements. Equality compares element references in order, and the hash code is the count, so
 * equal collections always share a hash.
 */
using System.Collections;

namespace Widgets.Core;

public class WidgetCollection : IReadOnlyList<AWidget>
{
    /// <summary>
    /// This instance is built from null, so it wraps the empty array.
    /// </summary>
    public static readonly WidgetCollection Empty = new(null);

    public WidgetCollection(IEnumerable<AWidget> widgets)
    {
        // Any() starts enumerating the source and the List constructor enumerates it again, so a
        // lazily built sequence runs twice.
        if (widgets == null || !widgets.Any())
        {
            _widgets = Array.Empty<AWidget>();
        }
        else
        {
            // Copying means later changes to the caller's list do not show up in this collection.
            _widgets = new List<AWidget>(widgets);
        }
    }

    public override bool Equals(object obj)
    {
        // The check uses GetType, so an instance of a subclass never equals a base instance.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        var other = (WidgetCollection)obj;

        if (_widgets.Count != other._widgets.Count)
        {
            return false;
        }

        for (int i = 0, count = _widgets.Count; i < count; i++)
        {
            // ReferenceEquals ignores any Equals override on widgets, so a collection equals
            // another only if it holds the same widget objects in the same positions.
            if (!ReferenceEquals(_widgets[i], other._widgets[i]))
            {
                return false;
            }
        }

        return true;
    }

    public override int GetHashCode()
    {
        // The count is enough to keep the hash in line with Equals, though collections of the same
        // length all collide.
        return _widgets.Count;
    }

    public AWidget this[int index] => _widgets[index];

    public int Count => _widgets.Count;

    public IEnumerator<AWidget> GetEnumerator() => _widgets.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private readonly IReadOnlyList<AWidget> _widgets;

    public static implicit operator WidgetCollection(ImmutableList<AWidget> other) => new(other);

    public static implicit operator WidgetCollection(List<AWidget> other) => new(other);

    /// <summary>
    /// A null widget still gives a one-element collection holding null, because the array is not
    /// empty.
    /// </summary>
    public static implicit operator WidgetCollection(AWidget other) => new(new[] { other });

    public static implicit operator WidgetCollection(AWidget[] other) => new(other);

    public static implicit operator WidgetCollection((AWidget, AWidget) other)
    {
        return new WidgetCollection(new[] { other.Item1, other.Item2 });
    }

    public static implicit operator WidgetCollection((AWidget, AWidget, AWidget) other)
    {
        return new WidgetCollection(new[] { other.Item1, other.Item2, other.Item3 });
    }

    public static implicit operator WidgetCollection((AWidget, AWidget, AWidget, AWidget) other)
    {
        return new WidgetCollection(new[] { other.Item1, other.Item2, other.Item3, other.Item4 });
    }

    public static implicit operator WidgetCollection(
        (AWidget, AWidget, AWidget, AWidget, AWidget) other)
    {
        return new WidgetCollection(new[]
        {
            other.Item1, other.Item2, other.Item3, other.Item4, other.Item5,
        });
    }

    public static implicit operator WidgetCollection(
        (AWidget, AWidget, AWidget, AWidget, AWidget, AWidget) other)
    {
        return new WidgetCollection(new[]
        {
            other.Item1, other.Item2, other.Item3, other.Item4, other.Item5, other.Item6,
        });
    }

    /// <summary>
    /// Puts one widget in front of an existing collection. For example, a header and a collection
    /// of 3 items give 4 widgets, with the header first.
    /// </summary>
    public static implicit operator WidgetCollection((AWidget, WidgetCollection) other)
    {
        (var newElement, var widgets) = other;

        var i = 0;
        // The array is sized from Count before enumerating, which relies on the collection not
        // changing, since its list is a private copy.
        var result = new AWidget[1 + widgets.Count];
        result[i++] = newElement;
        foreach (var w in widgets)
        {
            result[i++] = w;
        }

        return new WidgetCollection(result);
    }

    /// <summary>
    /// The same as above with two leading widgets: a, b and [c] give [a, b, c].
    /// </summary>
    public static implicit operator WidgetCollection((AWidget, AWidget, WidgetCollection) other)
    {
        (var newElement0, var newElement1, var widgets) = other;

        var i = 0;
        var result = new AWidget[2 + widgets.Count];
        result[i++] = newElement0;
        result[i++] = newElement1;
        foreach (var w in widgets)
        {
            result[i++] = w;
        }

        return new WidgetCollection(result);
    }

    /// <summary>
    /// From three leading widgets upward the same prepend is done with a List and AddRange instead
    /// of a pre-sized array.
    /// </summary>
    public static implicit operator WidgetCollection(
        (AWidget, AWidget, AWidget, WidgetCollection) other)
    {
        (var newElement0, var newElement1, var newElement2, var widgets) = other;

        var result =
            new List<AWidget> { newElement0, newElement1, newElement2 };
        result.AddRange(widgets);

        return new WidgetCollection(result);
    }

    public static implicit operator WidgetCollection(
        (AWidget, AWidget, AWidget, AWidget, WidgetCollection) other)
    {
        (var newElement0, var newElement1, var newElement2, var newElement3, var widgets) = other;

        var result =
            new List<AWidget> { newElement0, newElement1, newElement2, newElement3 };
        result.AddRange(widgets);

        return new WidgetCollection(result);
    }

    public static implicit operator WidgetCollection(
        (AWidget, AWidget, AWidget, AWidget, AWidget, WidgetCollection) other)
    {
        (var newElement0, var newElement1, var newElement2, var newElement3, var newElement4, var widgets) = other;

        var result =
            new List<AWidget> { newElement0, newElement1, newElement2, newElement3, newElement4 };
        result.AddRange(widgets);

        return new WidgetCollection(result);
    }
}
