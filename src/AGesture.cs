/*
 * Declares an abstract base class that adds no members.
 */
namespace Widgets.Core;

public abstract class AGesture
{
}
