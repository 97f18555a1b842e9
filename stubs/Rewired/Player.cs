// Stand-in for Rewired's Player: the controllers assigned to it, their maps, and the actions read
// through those maps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
    public class Player
    {
        public readonly int id;
        internal readonly bool isSystem;
        public readonly ControllerHelper controllers;

        internal Player(int id, bool isSystem)
        {
            this.id = id;
            this.isSystem = isSystem;
            controllers = new ControllerHelper(this);
        }

        IEnumerable<ActionElementMap> Bindings(int actionId) =>
            controllers.mapList.SelectMany(m => m.elementMaps).Where(e => e.actionId == actionId);

        bool Pressed(int actionId, bool previous) => Bindings(actionId).Any(e => Math.Abs(e.Value(previous)) >= 0.5f);

        public bool GetButton(int actionId) => Pressed(actionId, false);
        public bool GetButtonDown(int actionId) => Pressed(actionId, false) && !Pressed(actionId, true);
        public bool GetButtonDown(string actionName) => GetButtonDown(ReInput.mapping.GetActionId(actionName));
        public float GetAxisRaw(int actionId) => Math.Clamp(Bindings(actionId).Sum(e => e.Value(false)), -1f, 1f);
        /// <summary>
        /// Unlike Rewired, where GetAxis applies the action's axis sensitivity and the digital axis
        /// simulation that GetAxisRaw leaves out, this stub returns the same unsmoothed, clamped
        /// sum for both.
        /// </summary>
        public float GetAxis(int actionId) => GetAxisRaw(actionId);

        // No pad here has motors.
        public void SetVibration(int motorIndex, float motorLevel, float duration) { }

        public class ControllerHelper
        {
            readonly Player player;
            internal readonly List<Controller> list = new List<Controller>();
            internal readonly List<ControllerMap> mapList = new List<ControllerMap>();
            public readonly MapHelper maps;
            public readonly PollingHelper polling;

            internal ControllerHelper(Player player)
            {
                this.player = player;
                maps = new MapHelper(this);
                polling = new PollingHelper(this);
            }

            public IList<Joystick> Joysticks => list.OfType<Joystick>().ToList().AsReadOnly();
            public int joystickCount => list.OfType<Joystick>().Count();
            public Keyboard Keyboard => list.OfType<Keyboard>().FirstOrDefault();

            public bool ContainsController(Controller controller) => list.Contains(controller);

            public void ClearAllControllers()
            {
                foreach (Controller c in list.ToArray()) Remove(c);
            }

            public void AddController<T>(int controllerId, bool removeFromOtherPlayers) where T : Controller
            {
                Controller c = ReInput.controllers.Controllers.OfType<T>().FirstOrDefault(x => x.id == controllerId);
                if (c == null || list.Contains(c)) return;
                if (removeFromOtherPlayers)
                    foreach (Player other in ReInput.players.Players)
                        if (other != player) other.controllers.Remove(c);
                Add(c);
            }

            // A controller comes with its default maps, and the user data store's saved map for it.
            internal void Add(Controller c)
            {
                list.Add(c);
                mapList.Add(ReInput.DefaultMap(c, player.isSystem));
                if (!player.isSystem) ReInput.userDataStore.Load(player, mapList[mapList.Count - 1]);
            }

            internal void Remove(Controller c)
            {
                list.Remove(c);
                mapList.RemoveAll(m => m.controller == c);
            }

            public class MapHelper
            {
                readonly ControllerHelper helper;
                internal MapHelper(ControllerHelper helper) { this.helper = helper; }

                public ControllerMap GetMap(ControllerType type, int controllerId, string categoryName, string layoutName) =>
                    GetMap(type, controllerId, ReInput.CategoryId(categoryName), ReInput.LayoutId(layoutName));

                public ControllerMap GetMap(ControllerType type, int controllerId, int categoryId, int layoutId) =>
                    helper.mapList.Find(m => Is(m, type, controllerId) && m.categoryId == categoryId && m.layoutId == layoutId);

                public ControllerMap GetFirstMapInCategory(ControllerType type, int controllerId, string categoryName) =>
                    GetFirstMapInCategory(type, controllerId, ReInput.CategoryId(categoryName));

                public ControllerMap GetFirstMapInCategory(ControllerType type, int controllerId, int categoryId) =>
                    helper.mapList.Find(m => Is(m, type, controllerId) && m.categoryId == categoryId);

                public void AddEmptyMap(ControllerType type, int controllerId, string categoryName, string layoutName) =>
                    AddEmptyMap(type, controllerId, ReInput.CategoryId(categoryName), ReInput.LayoutId(layoutName));

                // Only for an assigned controller and a category and layout the data has; it takes
                // the place of the map it has there.
                public void AddEmptyMap(ControllerType type, int controllerId, int categoryId, int layoutId)
                {
                    Controller c = helper.list.Find(x => x.identifier.controllerType == type && x.id == controllerId);
                    if (c == null || categoryId < 0 || layoutId < 0) return;
                    helper.mapList.RemoveAll(m => m.controller == c && m.categoryId == categoryId && m.layoutId == layoutId);
                    helper.mapList.Add(new ControllerMap(c, categoryId, layoutId));
                }

                public void LoadDefaultMaps(ControllerType type)
                {
                    foreach (Controller c in helper.list.Where(x => x.identifier.controllerType == type))
                    {
                        helper.mapList.RemoveAll(m => m.controller == c);
                        helper.mapList.Add(ReInput.DefaultMap(c, helper.player.isSystem));
                    }
                }

                static bool Is(ControllerMap m, ControllerType type, int controllerId) =>
                    m.controller.identifier.controllerType == type && m.controller.id == controllerId;
            }

            public class PollingHelper
            {
                readonly ControllerHelper helper;
                internal PollingHelper(ControllerHelper helper) { this.helper = helper; }

                public ControllerPollingInfo PollControllerForFirstElementDown(ControllerType type, int controllerId)
                {
                    Controller c = helper.list.Find(x => x.identifier.controllerType == type && x.id == controllerId);
                    return c == null ? default : c.PollFirstElementDown();
                }
            }
        }
    }
}
