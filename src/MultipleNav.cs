/// <summary>
/// Serializable list of menu buttons forming one navigation row.
/// </summary>
[System.Serializable]
public class MultipleNav
{
    public System.Collections.Generic.List <MenuButtonBase> rowNav = new System.Collections.Generic.List<MenuButtonBase>();
}
