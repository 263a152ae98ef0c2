/*
 * Provides a global publish/subscribe hub: handlers are kept per integer key in one static
 * dictionary shared by the whole program, and Notify calls every handler registered under a key
 * with an optional EventData payload.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace EvtaRio.Library
{
    public class EventData
    {
    }

    public static class EventCenter
    {
        #region Inspector

        #endregion

        #region Public Function

        public static void AddListener(int pKey, Action<EventData> pNotified)
        {
            if (!eventContainer.ContainsKey(pKey))
            {
                eventContainer.Add(pKey, pNotified);
            }
            // Removing before adding keeps a handler at most once per key; for a new key the Add
            // above stores it, the removal empties the entry, and the addition stores it once
            // again.
            eventContainer[pKey] -= pNotified;
            eventContainer[pKey] += pNotified;
        }

        public static void RemoveListener(int pKey, Action<EventData> pNotified)
        {
            if (eventContainer.ContainsKey(pKey))
            {
                eventContainer[pKey] -= pNotified;
            }
        }

        public static void Clear()
        {
            List<int> key_list = new List<int>(eventContainer.Keys);

            for (int i = 0; i < key_list.Count; i++)
            {
                int key = key_list[i];

                RemoveListener(key, eventContainer[key]);
            }

            eventContainer.Clear();
        }

        public static void Notify(int pKey, EventData pData = null)
        {
            // A key whose handlers were all removed stays in the dictionary with a null delegate,
            // hence the null check.
            if (eventContainer.ContainsKey(pKey) && eventContainer[pKey] != null)
            {
                eventContainer[pKey](pData);
            }
        }

        #endregion 

        #region Private

        private static Dictionary<int, Action<EventData>> eventContainer = new Dictionary<int, Action<EventData>>();

        #endregion 
    }
}
