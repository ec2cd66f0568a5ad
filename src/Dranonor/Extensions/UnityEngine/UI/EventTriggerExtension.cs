/*
 * Registers callbacks on an EventTrigger's list of entries. AddEventAction always appends a new
 * entry. SetEventAction reuses the first entry with the same event type when one exists.
 * RemoveAllListener empties the whole list.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Linq;

namespace Dranonor.Extensions.UnityEngine.UI
{
    public static class EventTriggerExtension
    {
        /// <summary>
        /// EventTriggerにイベントを与える
        /// </summary>
        public static void AddEventAction(this EventTrigger self,
                                          EventTriggerType eventType, UnityAction<BaseEventData> eventAction)
        {
            var entry = new EventTrigger.Entry();
            entry.eventID = eventType;
            entry.callback.AddListener(eventAction);
            // Because this appends even when an entry for the same event type already exists, one
            // type can end up with several entries, and each of them fires.
            self.triggers.Add(entry);
        }

        /// <summary>
        /// EventTriggerにイベントを与える
        /// </summary>
        public static void SetEventAction(this EventTrigger self,
                                          EventTriggerType eventType, UnityAction<BaseEventData> eventAction)
        {
            var entry = new EventTrigger.Entry();
            entry.eventID = eventType;
            entry.callback.AddListener(eventAction);

            // Only the first matching entry receives the new callback, which drops that entry's
            // earlier listeners; any later entries for the same type keep their own listeners.
            EventTrigger.Entry entryFirst = self.triggers.FirstOrDefault(x => x.eventID == eventType);
            if (entryFirst == null)
                self.triggers.Add(entry);
            else
                entryFirst.callback = entry.callback;

        }

        /// <summary>
        /// EventTriggerのイベントをすべて削除する
        /// </summary>
        /// <param name="self">Self.</param>
        public static void RemoveAllListener(this EventTrigger self)
        {
            // This clears the entries themselves, so their event types are gone as well as their
            // listeners.
            self.triggers.Clear();
        }


    }

}
