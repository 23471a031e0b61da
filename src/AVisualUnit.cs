/*
 * Declares an abstract base with no members; the tests derive drawable units from it.
 */
namespace Widgets.Core;

public abstract class AVisualUnit
{
}
