// Stand-in for Rewired's ReInput: the players, the action and map data (read from the project's
// Resources/RewiredInput.json on first use), the controllers and their connect / disconnect events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Rewired.Data;
using UnityEngine;

namespace Rewired
{
    // One binding in the data file and in the user data store's file: an element by its name (a
    // stick half by its half's name), the action it drives and which way.
    internal class ElementData
    {
        public string action;
        public string element;
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)] public Pole contribution;
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)] public bool invert;
    }

    internal class InputData
    {
        public int playerCount;
        // The Input Manager's start-up assignment: the player given the keyboard (-1: none), and
        // whether each joystick, at start or when connected, goes to the first player without one.
        public int keyboardPlayerAtStart = -1;
        public bool autoAssignJoysticks;
        public List<string> mapCategories;
        public List<string> layouts;
        public List<InputAction> actions;
        public Dictionary<ControllerType, List<ElementData>> playerMaps;
        public Dictionary<ControllerType, List<ElementData>> systemPlayerMaps;
    }

    public static class ReInput
    {
        internal static readonly JsonSerializerOptions json = new JsonSerializerOptions {
            IncludeFields = true, WriteIndented = true, Converters = { new JsonStringEnumConverter() } };

        static InputData data;
        static List<Player> playerList;
        static Player systemPlayer;
        static List<Controller> controllerList;
        static int nextJoystickId;
        static UserDataStore store;

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        /// <summary>
        /// Joystick connects and disconnects are found only when one of these four properties is
        /// read, and the two events are raised inside that read; Rewired finds them in its own
        /// update and raises the events there.
        /// </summary>
        public static PlayerHelper players { get { Ready(); return new PlayerHelper(); } }
        public static MappingHelper mapping { get { Ready(); return new MappingHelper(); } }
        public static ControllerHelper controllers { get { Ready(); return new ControllerHelper(); } }
        public static UserDataStore userDataStore { get { Ready(); return store; } }

        // Stand-in only: forgets the players, maps, controllers and event handlers, so a new launch
        // in the same process (the tests) starts from the data and the saved file again.
        public static void Reset()
        {
            data = null;
            ControllerConnectedEvent = null;
            ControllerDisconnectedEvent = null;
        }

        static void Ready()
        {
            if (data == null)
            {
                data = JsonSerializer.Deserialize<InputData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "RewiredInput.json")), json);
                for (int i = 0; i < data.actions.Count; i++) data.actions[i].id = i;
                ControllerMap.ResetIds();
                store = new UserDataStore();
                playerList = Enumerable.Range(0, data.playerCount).Select(i => new Player(i, false)).ToList();
                systemPlayer = new Player(9999999, true);
                controllerList = new List<Controller> { new Keyboard(), new Mouse() };
                nextJoystickId = 0;
                foreach (InputDevice.Pad pad in InputDevice.pads) controllerList.Add(new Joystick(pad, nextJoystickId++));
                foreach (Controller c in controllerList) systemPlayer.controllers.Add(c);
                if (data.keyboardPlayerAtStart >= 0) playerList[data.keyboardPlayerAtStart].controllers.Add(controllerList[0]);
                foreach (Joystick j in controllerList.OfType<Joystick>()) AutoAssign(j);
            }
            foreach (Joystick j in controllerList.OfType<Joystick>().Where(j => !InputDevice.pads.Contains(j.pad)).ToList())
            {
                controllerList.Remove(j);
                foreach (Player p in playerList.Append(systemPlayer)) p.controllers.Remove(j);
                ControllerDisconnectedEvent?.Invoke(Args(j));
            }
            foreach (InputDevice.Pad pad in InputDevice.pads.Where(p => !controllerList.OfType<Joystick>().Any(j => j.pad == p)).ToList())
            {
                Joystick j = new Joystick(pad, nextJoystickId++);
                controllerList.Add(j);
                systemPlayer.controllers.Add(j);
                AutoAssign(j);
                ControllerConnectedEvent?.Invoke(Args(j));
            }
        }

        static void AutoAssign(Joystick j)
        {
            Player free = data.autoAssignJoysticks ? playerList.Find(p => p.controllers.joystickCount == 0) : null;
            if (free != null) free.controllers.Add(j);
        }

        static ControllerStatusChangedEventArgs Args(Controller c) => new ControllerStatusChangedEventArgs {
            name = c.name, controllerId = c.id, controllerType = c.identifier.controllerType, controller = c };

        internal static int CategoryId(string name) => data.mapCategories.IndexOf(name);
        internal static int LayoutId(string name) => data.layouts.IndexOf(name);
        internal static InputAction Action(string name) => data.actions.Find(a => a.name == name);
        internal static InputAction Action(int id) => data.actions[id];

        // The data's default map (category and layout "Default") for a controller.
        internal static ControllerMap DefaultMap(Controller c, bool systemPlayer)
        {
            ControllerMap map = new ControllerMap(c, 0, 0);
            (systemPlayer ? data.systemPlayerMaps : data.playerMaps).TryGetValue(c.identifier.controllerType, out List<ElementData> elements);
            Fill(map, elements ?? new List<ElementData>());
            return map;
        }

        internal static void Fill(ControllerMap map, List<ElementData> elements)
        {
            map.elementMaps.Clear();
            foreach (ElementData e in elements)
            {
                ControllerElement element = map.controller.Find(e.element, out AxisRange range);
                map.ReplaceOrCreateElementMap(new ElementAssignment(map.controller.identifier.controllerType, element.type, element.id, range,
                    KeyCode.None, ModifierKeyFlags.None, Action(e.action).id, e.contribution, e.invert, -1));
            }
        }

        public class PlayerHelper
        {
            public Player GetPlayer(int playerId) => playerId == systemPlayer.id ? systemPlayer : playerId >= 0 && playerId < playerList.Count ? playerList[playerId] : null;
            public IList<Player> Players => playerList.AsReadOnly();
            public Player SystemPlayer => systemPlayer;
            public int playerCount => playerList.Count;
        }

        public class MappingHelper
        {
            public int GetActionId(string actionName) => Action(actionName)?.id ?? -1;

            public InputCategory GetMapCategory(int categoryId) =>
                categoryId >= 0 && categoryId < data.mapCategories.Count ? new InputCategory { name = data.mapCategories[categoryId] } : null;

            // In the data's order (the order Rewired's editor shows, which sorting keeps).
            public IEnumerable<InputAction> UserAssignableActionsInCategory(string categoryName, bool sort) =>
                data.actions.Where(a => a.userAssignable && a.category == categoryName).ToList();
        }

        public class ControllerHelper
        {
            public IList<Controller> Controllers => controllerList.ToList().AsReadOnly();
            public IList<Joystick> Joysticks => controllerList.OfType<Joystick>().ToList().AsReadOnly();
            public Keyboard Keyboard => (Keyboard)controllerList[0];
            public Joystick GetJoystick(int joystickId) => controllerList.OfType<Joystick>().FirstOrDefault(j => j.id == joystickId);
            public Controller GetController(ControllerType controllerType, int controllerId) =>
                controllerList.FirstOrDefault(c => c.identifier.controllerType == controllerType && c.id == controllerId);
            public bool IsJoystickAssigned(Joystick joystick) => playerList.Any(p => p.controllers.ContainsController(joystick));
        }
    }
}
