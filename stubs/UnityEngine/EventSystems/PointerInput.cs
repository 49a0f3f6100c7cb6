// Stand-in only (not a Unity name): the pointer that the host program and the tests use in place of a touch screen.
// Like Unity's ExecuteEvents.ExecuteHierarchy, the event goes to every active and enabled handler on the first
// object, from the given one up through its parents, that has one.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        public static void Down(GameObject target) { Send<IPointerDownHandler>(target, (h, e) => h.OnPointerDown(e)); }
        public static void Up(GameObject target) { Send<IPointerUpHandler>(target, (h, e) => h.OnPointerUp(e)); }
        public static void Click(GameObject target) { Send<IPointerClickHandler>(target, (h, e) => h.OnPointerClick(e)); }

        private static void Send<T>(GameObject target, Action<T, PointerEventData> run) where T : class
        {
            if (target == null) return;
            var data = new PointerEventData();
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
                return;
            }
        }
    }
}
