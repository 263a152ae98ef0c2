/*
 * Shows a horizontally snapping list with one page per state record and reports which page the
 * player enters. Display starts a coroutine that clones the hidden scroll and page prefabs, builds
 * one page per frame, then moves all pages under the scroll's first child and only then activates
 * the scroll. The static PreviousPage carries the chosen page into the next instance so the list
 * reopens where it was left. Entering or going back destroys the pages and notifies the event
 * center, while enabling and disabling switch the music.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using EvtaRio.Library;
using GDEDataType;
using GameDataEditor;

using Rings.Map;
using Rings.Audio;

namespace Rings.UI {
    public class CountryUI : BaseUI {

        public const string PREFAB_NAME = "CountryUI";

        [SerializeField] private GameObject PagePrefab;
        [SerializeField] private HorizontalScrollSnap HorizontalScrollPrefab;

        private HorizontalScrollSnap HorizontalScroll;
        /// <summary>
        /// Pages built and not yet torn down; DestroyPages and OnDestroy both finalize and then
        /// clear it, so each page releases its sprite once.
        /// </summary>
        private List<CountryPage> PageGroup = new List<CountryPage>();

        //前一頁的所在位置
        static int PreviousPage = 0;

        public void Display(List<GDEStateData> pStateDataList) {
            StartCoroutine(DisplayCoroutine(pStateDataList));
        }

        private IEnumerator DisplayCoroutine(List<GDEStateData> pStateDataList) {
            // The prefabs are switched off so they act only as templates; their clones therefore
            // start inactive too.
            PagePrefab.SetActive(false);
            HorizontalScrollPrefab.gameObject.SetActive(false);

            HorizontalScroll = CreateHorizontalScroll();	//Instantiate a HorizontalScroll
			// Example: PreviousPage 2 gives StartingScreen 3.
			HorizontalScroll.StartingScreen = PreviousPage + 1;
            yield return null;
            for (Int32 i = 0; i < pStateDataList.Count; i++) {
                CountryPage pageObject = CreateCountryPage(pStateDataList[i]);
                PageGroup.Add(pageObject);
                // One frame per page spreads instantiation and sprite loading out; ten states take
                // at least eleven frames before the scroll appears.
                yield return null;
            }
            AddPageToHorizontalScroll();
        }

        private void AddPageToHorizontalScroll() {
			// Pages are parented to the scroll's first child; false keeps their local layout
			// values instead of preserving world position.
			Transform Content = HorizontalScroll.transform.GetChild(0);
            for (Int32 i = 0; i < PageGroup.Count; i++) {
                PageGroup[i].transform.SetParent(Content, false);
            }
            // The cloned scroll stays inactive until every page is in place.
            HorizontalScroll.gameObject.SetActive(true);
        }

        //Instantiate a HorizontalScroll.
        private HorizontalScrollSnap CreateHorizontalScroll() {
            GameObject HorizontalScrollObject = Instantiate(HorizontalScrollPrefab.gameObject);

			// The clone is placed beside the prefab under the same parent.
			HorizontalScrollObject.transform.SetParent(HorizontalScrollPrefab.transform.parent, false);
            HorizontalScroll = HorizontalScrollObject.GetComponent<HorizontalScrollSnap>();

            return HorizontalScroll;
        }

        private CountryPage CreateCountryPage(GDEStateData pStateData) {
            GameObject CountryPageObject = Instantiate(PagePrefab);
            CountryPage tCountryPage = CountryPageObject.GetComponent<CountryPage>();

            tCountryPage.DoInitialization(pStateData);

            CountryPageObject.SetActive(true);
            return tCountryPage;
        }

        protected override void OnDestroy() {
            // Base first so the destroy listener fires; then any pages DestroyPages has not
            // already handled release their sprites.
            base.OnDestroy();

            for (Int32 i = 0; i < PageGroup.Count; i++) {
                PageGroup[i].DoFinalization();
            }
            PageGroup.Clear();
        }

        public void ClickEnter() {
            DestroyPages();
            // Destroy is deferred to the end of the frame, so CurrentPage is still readable after
            // DestroyPages.
            PreviousPage = HorizontalScroll.CurrentPage; 
			EventCenter.Notify(1, new EnterCountryEventData(HorizontalScroll.CurrentPage));
        }

        public void ClickBack() {
            DestroyPages();
            // Going back forgets the position, so the next list starts from PreviousPage 0.
            PreviousPage = 0;
			EventCenter.Notify(3, null);
        }

        private void DestroyPages() {
            Destroy(HorizontalScroll.gameObject);
            // Objects are gathered first and destroyed in a second pass, after every page has
            // released its sprite.
            List<GameObject> CountryPageObjects = new List<GameObject>();
            for (Int32 i = 0; i < PageGroup.Count; i++) {
                CountryPage tCountryPage = PageGroup[i];
                tCountryPage.DoFinalization();
                CountryPageObjects.Add(tCountryPage.gameObject);
            }
			for (Int32 i = 0; i < CountryPageObjects.Count; i++) {
				Destroy(CountryPageObjects[i]);
			}
            PageGroup.Clear();
        }

		//===============================以下新音樂設計===========================================
		private void OnEnable() {
			
			// Choosing a map plays its own looping track while this screen is enabled.
			AudioController.Instance.PlayMusic(MusicName.MapChoose, true);
		}
		
		private void OnDisable() {
			
			// Leaving the screen switches back to the looping lobby track.
			AudioController.Instance.PlayMusic(MusicName.Lobby, true);
		}
    }
}
