/*
 * Asset, created from the Steamworks editor menu, holding an item definition ID, a tag name and
 * weighted candidate values for that tag.
 */
using Steamworks;
using System.Collections.Generic;
using UnityEngine;

namespace HeathenEngineering.SteamApi.PlayerServices
{
    [CreateAssetMenu(menuName = "Steamworks/Player Services/Inventory Tag Generator")]
    public class TagGeneratorDefinition : ScriptableObject
    {
        public SteamItemDef_t DefinitionID;
        public string TagName;
        public List<TagGeneratorValue> TagValues;
    }

}
