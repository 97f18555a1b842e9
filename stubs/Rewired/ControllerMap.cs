// Stand-in for Rewired's controller maps: which element of one controller drives which action, and
// the assignment / polling values the remap code builds them from.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class ControllerMap
    {
        static int nextId;

        public readonly int id = nextId++;
        internal readonly Controller controller;
        internal readonly int categoryId, layoutId;
        internal readonly List<ActionElementMap> elementMaps = new List<ActionElementMap>();

        internal ControllerMap(Controller controller, int categoryId, int layoutId)
        {
            this.controller = controller;
            this.categoryId = categoryId;
            this.layoutId = layoutId;
        }

        internal static void ResetIds() { nextId = 0; ActionElementMap.nextId = 0; }

        public bool ReplaceOrCreateElementMap(ElementAssignment assignment)
        {
            ControllerElement element = controller.elements.Find(e => e.type == assignment.elementType &&
                (assignment.keyboardKey != KeyCode.None ? e.key == assignment.keyboardKey : e.id == assignment.elementIdentifierId));
            if (element == null) return false;
            ActionElementMap map = elementMaps.Find(m => m.id == assignment.elementMapId);
            if (map == null) elementMaps.Add(map = new ActionElementMap(this));
            map.element = element;
            map.actionId = assignment.actionId;
            map.axisRange = assignment.axisRange;
            map.axisContribution = assignment.axisContribution;
            map.invert = assignment.invert;
            return true;
        }

        public ActionElementMap[] GetElementMapsWithAction(int actionId) => elementMaps.FindAll(m => m.actionId == actionId).ToArray();

        public bool DeleteElementMap(int elementMapId) => elementMaps.RemoveAll(m => m.id == elementMapId) > 0;
    }

    public class ActionElementMap
    {
        internal static int nextId;

        public readonly int id = nextId++;
        internal readonly ControllerMap map;
        internal ControllerElement element;
        internal int actionId;
        internal AxisRange axisRange;
        internal bool invert;
        public Pole axisContribution { get; internal set; }

        internal ActionElementMap(ControllerMap map) { this.map = map; }

        public string elementIdentifierName => element.type == ControllerElementType.Button || axisRange == AxisRange.Full ? element.name
            : axisRange == AxisRange.Positive ? element.positiveName : element.negativeName;

        // -1..1: a button gives 1 held, an axis its value in its range; a negative contribution turns it round.
        internal float Value(bool previous)
        {
            float v;
            if (element.type == ControllerElementType.Button) v = map.controller.ButtonValue(element, previous) ? 1f : 0f;
            else
            {
                float raw = map.controller.AxisValue(element, previous) * (invert ? -1f : 1f);
                v = axisRange == AxisRange.Full ? raw : axisRange == AxisRange.Positive ? Math.Max(raw, 0f) : Math.Max(-raw, 0f);
            }
            return axisContribution == Pole.Negative ? -v : v;
        }
    }

    public struct ElementAssignment
    {
        internal readonly ControllerElementType elementType;
        internal readonly int elementIdentifierId, actionId, elementMapId;
        internal readonly AxisRange axisRange;
        internal readonly KeyCode keyboardKey;
        internal readonly Pole axisContribution;
        internal readonly bool invert;

        /// <summary>
        /// The controller type and modifier flags are dropped here, so a keyboard binding given
        /// Control, Alt, Shift or Command is stored and matched as the bare key; Rewired keeps
        /// those flags as the binding's modifier keys.
        /// </summary>
        public ElementAssignment(ControllerType type, ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange,
            KeyCode keyboardKey, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution, bool invert, int elementMapId)
        {
            this.elementType = elementType;
            this.elementIdentifierId = elementIdentifierId;
            this.axisRange = axisRange;
            this.keyboardKey = keyboardKey;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            this.invert = invert;
            this.elementMapId = elementMapId;
        }
    }

    // Built by the remap code, which never hands it on to a conflict check.
    public struct ElementAssignmentConflictCheck
    {
        public ElementAssignmentConflictCheck(int playerId, ControllerType controllerType, int controllerId, int controllerMapId,
            ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange, KeyCode keyboardKey,
            ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution, bool invert, int elementMapId) { }
    }

    public struct ControllerPollingInfo
    {
        public bool success { get; }
        public ControllerElementType elementType { get; }
        public int elementIdentifierId { get; }
        public string elementIdentifierName { get; }
        public Pole axisPole { get; }
        public KeyCode keyboardKey { get; }

        internal ControllerPollingInfo(ControllerElement element, string name, Pole pole)
        {
            success = true;
            elementType = element.type;
            elementIdentifierId = element.id;
            elementIdentifierName = name;
            axisPole = pole;
            keyboardKey = element.key;
        }
    }
}
