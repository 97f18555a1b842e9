// Stand-in for the I2 Localization package: the game only imports its namespace, so it holds one empty type.
namespace I2.Loc
{
    public static class LocalizationManager
    {
    }
}
