/*
 * Declares a class with no members or state.
 */
namespace Widgets.Core;

public class MenuItem
{
}
