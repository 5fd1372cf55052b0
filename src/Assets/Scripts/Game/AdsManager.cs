/*
 * Shows a rewarded Unity Ads video and pays money and XP when it plays to the end. ShowRewardedAd
 * stores the reward and starts a coroutine that polls every 0.1 s, first for SDK initialization
 * and then for the placement to be ready. Each of those two waits has its own 5 s limit. Once the
 * placement is ready, the coroutine calls Advertisement.Show with HandleShowResult as the
 * callback. Initialize must run first, because the payout goes through the stored GameManager.
 */
using System;
using System.Collections;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.Advertisements;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game
{
    public class AdsManager : MonoBehaviour
    {
        #region VARS
        private GameManager _gameManager;

        /// <summary>
        /// Raised with true after a finished ad has paid out, and with false on each timeout,
        /// not-ready exit, skip or failure.
        /// </summary>
        public Action<bool> AdWasShown;

        /// <summary>
        /// Set while the coroutine waits, so repeated OnEarnMoneyClicked calls don't start a second
        /// one; cleared on every exit path.
        /// </summary>
        private bool _earnPressed;
        private bool _disablePause;

        private float _startTime;
        /// <summary>
        /// Seconds each polling loop may wait before giving up; with 0.1 s steps that is about 50
        /// checks per loop.
        /// </summary>
        private float _timeout;
        private float _yieldTime;
        private string _zoneID;
        private int _moneyForAd;
        private int _xpPointsForAd;

        #endregion

        public void Initialize(GameManager gameManager)
        {
            _gameManager = gameManager;
            UnityAdsInit();
        }

        private void UnityAdsInit()
        {
            _disablePause = false;
            _startTime = 0.0f;
            _timeout = 5.0f;
            _yieldTime = 0.1f;
            _zoneID = string.Empty;
            // Default payout until ShowRewardedAd overwrites it; _xpPointsForAd keeps its field
            // default of 0 until then.
            _moneyForAd = 100;
        }

        /// <summary>
        /// Stores the reward before starting, because HandleShowResult reads these fields only when
        /// the ad finishes; e.g. ShowRewardedAd(500, 20) grants 500 money and 20 XP on Finished.
        /// </summary>
        public void ShowRewardedAd(int moneyToAdd, int xpPointsToAdd)
        {
            _moneyForAd = moneyToAdd;
            _xpPointsForAd = xpPointsToAdd;
            OnEarnMoneyClicked();
        }

        public bool IsAdReady()
        {
            return Advertisement.IsReady();
        }

        #region PRIVATE_METHODS

        /// <summary>
        /// Public entry that reuses whatever reward was last stored, so calling it directly pays
        /// the previous amounts or the defaults.
        /// </summary>
        public void OnEarnMoneyClicked()
        {
            Debug.LogWarning("VideoAdStart");
            if (!_earnPressed)
            {
                StartCoroutine(ShowAdCoroutine());
            }
        }

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    // Only a fully watched ad pays out, and the payout happens before listeners
                    // are told.
                    _gameManager.PlayerProgressManager.AddMoneyAndXpPoints(_moneyForAd, _xpPointsForAd);
                    if (AdWasShown!=null)
                        AdWasShown(true);
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    if (AdWasShown != null)
                        AdWasShown(false);
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    if (AdWasShown != null)
                        AdWasShown(false);
                    break;
            }
        }

        private IEnumerator ShowAdCoroutine()
        {
            _earnPressed = true;
            //Check if UnityAds ready before calling Show method.
            string zoneName = !string.IsNullOrEmpty(_zoneID) ? _zoneID : "the default ad placement zone";

            // The timer restarts before each wait, so the worst case is about 5 s for
            // initialization plus 5 s for readiness.
            _startTime = Time.time;
            while (!Advertisement.isInitialized)
            {
                //Make sure there is no endless loop if Unity Ads failed to initialize
                if (Time.time - _startTime > _timeout)
                {
                    Debug.LogWarning("Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
                    _earnPressed = false;
                    if (AdWasShown != null)
                        AdWasShown(false);
                    yield break;
                }
                yield return new WaitForSeconds(_yieldTime);
            }

            _startTime = Time.time;
            while (!Advertisement.IsReady(_zoneID))
            {
                //Make sure there is no endless loop if the ad is not ready to be shown.
                if (Time.time - _startTime > _timeout)
                {
                    Debug.LogWarning(string.Format("The process of showing ads on load for {0} has timed out. Ad was not shown.", zoneName));
                    _earnPressed = false;
                    if (AdWasShown != null)
                        AdWasShown(false);
                    yield break;
                }
                yield return new WaitForSeconds(_yieldTime);
            }

            Debug.Log(string.Format("Ads for {0} are available and ready. Showing ad now...", zoneName));

            //Clear the zone ID since Show will show ads from the default ad placement zone if null is used.
            if (string.IsNullOrEmpty(_zoneID))
                _zoneID = null;

            //If the ad placement zone is ready to be shown.
            if (!Advertisement.IsReady(_zoneID))
            {
                Debug.LogWarning(string.Format("Unable to show ad. The ad placement zone ({0}) is not ready.", !string.IsNullOrEmpty(_zoneID) ? _zoneID : "default"));
                _earnPressed = false;
                if (AdWasShown != null)
                    AdWasShown(false);
                yield break;
            }
            // The reward arrives through this callback after playback, not on return from Show.
            var options = new ShowOptions() { resultCallback = HandleShowResult };
            Advertisement.Show(_zoneID, options);

            // Cleared once Show has been called, so the guard covers only the waiting phase, not
            // playback.
            _earnPressed = false;
        }

        #endregion
    }
}
