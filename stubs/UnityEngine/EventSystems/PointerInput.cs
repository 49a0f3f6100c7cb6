// Stand-in only (not a Unity name): the pointer that the host program and the tests use in place of a touch screen.
// Like Unity's ExecuteEvents.ExecuteHierarchy, the event goes to every active and enabled handler on the first
// object, from the given one up through its parents, that has one.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        public static GameObject Down(GameObject target) { return Send<IPointerDownHandler>(target, (h, e) => h.OnPointerDown(e)); }
        public static GameObject Up(GameObject target) { return Send<IPointerUpHandler>(target, (h, e) => h.OnPointerUp(e)); }
        public static GameObject Click(GameObject target) { return Send<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e)); }

        // Returns the object that handled the event, or null when none did.
        private static GameObject Send<T>(GameObject target, Action<T, PointerEventData> run) where T : class
        {
            if (target == null) return null;
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerPress = target, pointerEnter = target, clickCount = 1 };
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var handlers = new List<T>();
                foreach (var c in t.gameObject.GetComponents<Component>())
                {
                    var b = c as Behaviour;
                    if (c is T h && (b == null || b.isActiveAndEnabled)) handlers.Add(h);
                }
                if (handlers.Count == 0) continue;
                foreach (var h in handlers) run(h, data);
                return t.gameObject;
            }
            return null;
        }
    }
}
