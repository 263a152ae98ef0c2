/*
 * Keeps one instance per UI prefab under the scene's Canvas: GetUI returns a cached instance or
 * loads, instantiates and registers a new one, then activates it. HideUI only deactivates, so the
 * instance stays cached and the next GetUI reuses it. An entry leaves the cache only when its
 * instance raises OnUIDestroy. FindCanvas must run before GetUI, because CreateUI parents new
 * objects under the Canvas it found.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rings.UI {
    public static class UIManager {

        static GameObject canvasObject;               //Canvas
        static RectTransform canvasTransform;         //產生的UI會在此Canvas下
        /// <summary>
        /// Keyed by prefab name; CreateUI renames each instance to that name, so the key matches
        /// both the lookup string and the GameObject name used on removal.
        /// </summary>
        static Dictionary<string, BaseUI> UIDictionary = new Dictionary<string, BaseUI>();  //儲存所有新增的UI

        //尋找Canvas物件
        public static void FindCanvas()
        {
            canvasObject = GameObject.Find("Canvas");
            canvasTransform = canvasObject.GetComponent<RectTransform>();
        }

        public static RectTransform GetCanvasTransform() {
            return canvasTransform;
        }

        //取得UI
        public static BaseUI GetUI(string pPrefabName)
        {
            if (canvasObject == null)
            {
                Debug.LogError("Please assign canvas first.");
            }
            BaseUI ui = null;
            if (UIDictionary.ContainsKey(pPrefabName))
            {
                ui = UIDictionary[pPrefabName];
            }
            else
            {
                ui = CreateUI(pPrefabName);
            }
            ShowUI(ui);
            return ui;
        }

        private static BaseUI CreateUI(string pPrefabName)
        {
            GameObject loadObj = Resources.Load("Prefab/UI/" + pPrefabName) as GameObject;
            GameObject newObj = GameObject.Instantiate(loadObj);
            newObj.name = pPrefabName;
            // Passing false keeps the prefab's own local layout values instead of preserving its
            // world position when reparented.
            newObj.transform.SetParent(canvasObject.transform, false);
            BaseUI ui = newObj.GetComponent(typeof(BaseUI)) as BaseUI;
            ui.OnUIDestroy += OnUIDestroy;
            UIDictionary.Add(ui.name, ui);
            return ui;
        }

        private static void ShowUI(BaseUI pUI)
        {
            if (pUI != null)
            {
                pUI.gameObject.SetActive(true);
            }
        }

        //關閉UI
        public static void HideUI(string pPrefabName)
        {
            if (UIDictionary.ContainsKey(pPrefabName))
            {
                BaseUI ui = UIDictionary[pPrefabName];
                HideUI(ui);
            }
        }

        //關閉UI
        public static void HideUI(BaseUI pUI)
        {
            if (pUI != null)
            {
                pUI.gameObject.SetActive(false);
            }
        }

        static void OnUIDestroy(BaseUI pUI)
        {
            pUI.OnUIDestroy -= OnUIDestroy;
            UIDictionary.Remove(pUI.name);
        }

        //將UI調至小於 "Canvas" 的最後一個UI的屬性
        public static void SetAsPenultimateSibling(BaseUI pUI)
        {
            if (pUI != null)
            {
                int siblingCount = canvasTransform.childCount;
                // Places the UI just below the last child: with 5 children it gets index 3, so
                // only the child at index 4 draws over it.
                pUI.transform.SetSiblingIndex(siblingCount - 2);
            }
        }
    }
}
