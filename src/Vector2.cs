/*
 * Immutable float pair; a (float, float) tuple such as (3, 4) converts to it implicitly.
 */
namespace Widgets.Core;

public readonly struct Vector2
{
    public readonly float X;
    public readonly float Y;

    public Vector2(float x, float y)
    {
        X = x;
        Y = y;
    }

    public static implicit operator Vector2((float, float) other) => new(other.Item1, other.Item2);
}
