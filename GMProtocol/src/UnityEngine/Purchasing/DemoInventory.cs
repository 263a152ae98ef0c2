/*
 * A Unity component that reacts to a fulfilled product ID. The one known ID logs a success
 * message, and any other ID is logged as unrecognized, with the ID quoted.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class DemoInventory : MonoBehaviour
    {
        private static Dictionary<string, int> ongoldcoinPrizes;
        
        /// <summary>
        /// Acts only by writing to the Unity log; it changes no state on this component.
        /// </summary>
        public void Fulfill(string productId)
        {
            switch (productId)
            {
                case "100.gold.coins":
                    Debug.Log("You Got Money!");
                    break;
                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", productId));
                    break;
            }
        }
    }
}
