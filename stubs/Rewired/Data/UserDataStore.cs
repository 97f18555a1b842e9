// Stand-in for Rewired's user data store: the players' maps saved to a file under
// Application.persistentDataPath, and put back when a controller is assigned to a player again.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Rewired.Data
{
    public class UserDataStore
    {
        internal class SavedMap
        {
            public int player;
            public ControllerType controllerType;
            public string hardwareTypeGuid;
            public List<ElementData> elements;
        }

        readonly string path = Path.Combine(Application.persistentDataPath, "RewiredUserData.json");
        readonly List<SavedMap> saved;

        internal UserDataStore()
        {
            saved = File.Exists(path) ? JsonSerializer.Deserialize<List<SavedMap>>(File.ReadAllText(path), ReInput.json) : new List<SavedMap>();
        }

        // Every player's maps; what was saved for controllers they don't have now stays in the file.
        public void Save()
        {
            foreach (Player player in ReInput.players.Players)
                foreach (ControllerMap map in player.controllers.mapList)
                {
                    SavedMap entry = Find(player, map.controller);
                    if (entry == null) saved.Add(entry = new SavedMap { player = player.id,
                        controllerType = map.controller.identifier.controllerType, hardwareTypeGuid = map.controller.hardwareTypeGuid.ToString() });
                    entry.elements = map.elementMaps.Select(e => new ElementData { action = ReInput.Action(e.actionId).name,
                        element = e.elementIdentifierName, contribution = e.axisContribution, invert = e.invert }).ToList();
                }
            File.WriteAllText(path, JsonSerializer.Serialize(saved, ReInput.json));
        }

        internal void Load(Player player, ControllerMap map)
        {
            SavedMap entry = Find(player, map.controller);
            if (entry != null) ReInput.Fill(map, entry.elements);
        }

        SavedMap Find(Player player, Controller c) => saved.Find(s => s.player == player.id &&
            s.controllerType == c.identifier.controllerType && s.hardwareTypeGuid == c.hardwareTypeGuid.ToString());
    }
}
