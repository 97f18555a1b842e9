// Stand-in for Rewired's UI namespaces (Rewired.UI, Rewired.UI.ControlMapper): src imports them but
// uses none of their types; one internal type makes the namespaces exist.
namespace Rewired.UI.ControlMapper
{
    internal static class ControlMapper { }
}
