/*
 * Holds one native ad ready to show. Loading the ad and then downloading its main image run as a
 * coroutine, and the fetching flag stops a second load from starting while one is pending. A show
 * request checks the switch and the tutorial, opens a news popup filled from the cached ad, tracks
 * the impression and hooks click tracking to the popup's action button. It then clears the cache
 * and schedules the next fetch after a delay. MoPubNative, CoroutineRunner and SwitchService must
 * be set before Init or ShowNativeAd is called.
 */
using Commons.Injector;
using Commons.Managers.Tutorial;
using Commons.Models.Settings;
using Commons.Services.Switches;
using Commons.Services.Unity;
using Commons.Utils;
using MoPub;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Game.Facades {
    public class MoPubFacade {
        private const string SwitchId = "ads.mopub";
        private const string Template = "hbkImgTxt";
        private const int FETCH_DELAY_SECONDS = 60;

        private MoPubNativeData nativeData;
        private bool fetching;

        public MoPubNative MoPubNative {
            protected get;
            set;
        }

        public ICoroutineRunner CoroutineRunner {
            protected get;
            set;
        }

        public ISwitchService SwitchService {
            protected get;
            set;
        }

        public void Init() {
            FetchNativeAd();
        }

        private void FetchNativeAd() {
            // Returning early while a load is pending keeps repeated ShowNativeAd calls from
            // starting overlapping loads. A disabled switch starts nothing and leaves the flag
            // clear, so a later call can try again.
            if (fetching || !IsEnabled()) {
                return;
            }
            fetching = true;
            AsyncResult<MoPubNativeData> asyncResult = MoPubNative.Load(GameSettings.MoPubAdUnit);
            CoroutineRunner.Execute(WaitAndShow(asyncResult));
        }

        private IEnumerator WaitAndShow(AsyncResult<MoPubNativeData> asyncResult) {
            // Polls once per frame until the load has either data or an error.
            while (asyncResult.HasPendingResult) {
                yield return null;
            }
            if (asyncResult.HasError) {
                Debug.LogWarningFormat("Cannot load native ad because: {0}", asyncResult.Error);
                fetching = false;
                yield break;
            }
            MoPubNativeData data = asyncResult.Data;
            string mainImageUrl = data.MainImage;
            WWW www = new WWW(mainImageUrl);
            yield return www;
            // The ad becomes showable only after its image has downloaded, so the popup never
            // opens without its texture; a failed download drops the ad as a failed load does.
            if (www.error != null) {
                Debug.LogWarningFormat("Cannot load native ad image because: {0}", www.error);
                www.Dispose();
                fetching = false;
                yield break;
            }
            data.MainImageTex = www.texture;
            www.Dispose();
            // The ad is cached only after its texture is attached, so ShowNativeAd never sees an
            // ad without its image.
            nativeData = data;
            fetching = false;
        }

        private bool IsEnabled() {
            return SwitchService.IsEnabled(SwitchId);
        }

        /// <summary>
        /// Returns true only when a popup was opened. With nothing cached, it starts a fetch and
        /// returns false, so a later call can show the loaded ad.
        /// </summary>
        public bool ShowNativeAd() {
            if (nativeData == null) {
                FetchNativeAd();
                return false;
            }
            if (!IsEnabled()) {
                return false;
            }
            if (IsPlayingTutorial()) {
                return false;
            }
            Debug.LogFormat("ShowNativeAd {0}", nativeData);
            Dictionary<string, string> popupParameters = GetPopupParameters(nativeData);
            Dictionary<string, Texture> popupTextures = GetPopupTextures(nativeData);
            MoPubNative.TrackImpression(nativeData);
            NewsPopup newsPopup = NewsPopup.Create(Template, popupParameters, popupTextures);
            // The handler captures this local because the field is cleared just below. Reading the
            // field at click time would pass null, or a newer ad, to TrackClick.
            MoPubNativeData copy = nativeData;
            UIEventListener.Get(newsPopup.ActionButton).onClick += delegate {
                MoPubNative.TrackClick(copy);
            };
            // Each ad is shown once. The next one is requested FETCH_DELAY_SECONDS (60) later,
            // unless a ShowNativeAd call in that window starts a fetch first.
            nativeData = null;
            CoroutineRunner.Execute(WaitAndFetchNativeAd());
            return true;
        }

        private IEnumerator WaitAndFetchNativeAd() {
            yield return new WaitForSeconds(FETCH_DELAY_SECONDS);
            FetchNativeAd();
        }

        private Dictionary<string, string> GetPopupParameters(MoPubNativeData nativeData) {
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("title", nativeData.Title);
            result.Add("body", nativeData.Text);
            // The "image" key carries the URL here and the downloaded texture in GetPopupTextures.
            result.Add("image", nativeData.MainImage);
            result.Add("button.caption", nativeData.CallToAction);
            result.Add("button.link", nativeData.ClickDestinationUrl);
            return result;
        }

        private Dictionary<string, Texture> GetPopupTextures(MoPubNativeData nativeData) {
            Dictionary<string, Texture> result = new Dictionary<string, Texture>();
            result.Add("image", nativeData.MainImageTex);
            return result;
        }

        /// <summary>
        /// Returns false when no tutorial manager is registered in the context, so ads are held
        /// back only while a tutorial is known to be playing.
        /// </summary>
        private bool IsPlayingTutorial() {
            TutorialManager tutorialManager = Context.Instance.GetObjectIfExists<TutorialManager>("tutorialManager", null);
            return tutorialManager != null && tutorialManager.isPlayingTutorial;
        }
    }
}
