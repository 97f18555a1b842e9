// Stand-in for the Sigtrap Relays package: the game only imports its namespace, so it holds one empty type.
namespace Sigtrap.Relays
{
    public class Relay
    {
    }
}
