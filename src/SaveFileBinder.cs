using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Lets the platforms' BinaryFormatter build only the types their save and settings files hold
/// (PlayerData, SettingsData and what their fields hold); a file that names any other type is refused.
/// </summary>
public class SaveFileBinder : SerializationBinder
{
    static readonly Type[] savedTypes = { typeof(PlayerData), typeof(PlayerOutfitData), typeof(SettingsData), typeof(List<int>), typeof(List<float>), typeof(List<PlayerOutfitData>) };

    public override Type BindToType(string assemblyName, string typeName)
    {
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || Array.IndexOf(savedTypes, type) < 0)
            throw new SerializationException("A save file may not hold " + typeName);
        return type;
    }
}
