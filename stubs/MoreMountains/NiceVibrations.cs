// Stand-in for the Nice Vibrations package: the game only imports its namespace, so it holds one empty type.
namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
    }
}
