using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Assets.Project.Script.MonoEvent
{

    /// <summary>
    /// Thin helpers for wiring Button clicks and EventTrigger entries from code.
    /// </summary>
    public class MonoEventComponent : MonoBehaviour
    {

        public void AddButtonClick(Button obj, UnityAction action)
        {
            // The default replaces every existing click listener, including ones set in the
            // Inspector.
            AddButtonClick(obj, true, action);
        }
        public void AddButtonClick(Button obj, bool IsRemoveAllListeners, UnityAction action)
        {
            if (IsRemoveAllListeners)
            {
                obj.onClick.RemoveAllListeners();
            }
            obj.onClick.AddListener(action);
        }



        public EventTrigger AddEventTrigger(GameObject obj, EventTriggerType eventTriggerType, System.Action<BaseEventData> action)
        {
            return AddEventTrigger(obj, eventTriggerType, true, action);
        }
        public EventTrigger AddEventTrigger(GameObject obj, EventTriggerType eventTriggerType, bool IsRemoveAllListeners, System.Action<BaseEventData> action)
        {
            return AddEventTrigger(obj, eventTriggerType, IsRemoveAllListeners, false, action);
        }
        public EventTrigger AddEventTrigger(GameObject obj, EventTriggerType eventTriggerType, bool IsRemoveAllListeners, bool IsClearTriggers, System.Action<BaseEventData> action)
        {
            if (obj == null)
            {
                return null;
            }
            // Reuses an existing EventTrigger so repeated calls put their entries on one component
            // instead of adding components. Unity's missing component only compares equal to
            // null, so ?? would not add one.
            EventTrigger evenTrigger = obj.GetComponent<EventTrigger>();
            if (evenTrigger == null)
            {
                evenTrigger = obj.AddComponent<EventTrigger>();
            }


            EventTrigger.Entry entry = new EventTrigger.Entry()
            {
                eventID = eventTriggerType,
            };
            UnityAction<BaseEventData> call = new UnityAction<BaseEventData>(action);
            entry.callback.AddListener(call);

            // Clearing after the new entry is built but before adding it leaves only this entry;
            // IsRemoveAllListeners drops the earlier entries of this event type only.
            if (IsClearTriggers)
            {
                evenTrigger.triggers.Clear();
            }
            if (IsRemoveAllListeners)
            {
                evenTrigger.triggers.RemoveAll(m => m.eventID == eventTriggerType);
            }
            evenTrigger.triggers.Add(entry);
            return evenTrigger;
        }


    }
}
