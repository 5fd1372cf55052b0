/*
 * Starts the game and routes scene changes. On Start it creates the shared managers in a fixed
 * order, passes itself to each, and loads the main menu. Scene index 1 is treated as the main
 * menu: the garage is found, the main panel opens and the menu music starts. Any higher index is
 * treated as a race: the level manager is found and initialized, the HUD opens and the race music
 * starts. Parameters passed to LoadMainMenu are kept until the next menu load reads them.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game.Garage;
using Assets.Scripts.Game.Levels;
using Assets.Scripts.Game.Shop;
using Assets.Scripts.Game.Tools;
using UnityEngine;

namespace Assets.Scripts.Game {
    public class GameManager : MonoBehaviour {
        public GameObject LoadingScreen;
        public DisplayManager DisplayManager { get; private set; }
        public GarageManager GarageManager { get; private set; }
        public GameResourcesManager GameResourcesManager { get; private set; }
        public PlayerProgressManager PlayerProgressManager { get; private set; }
        public GameLevelManager GameLevelManager { get; private set; }
        public RaceDataManager RaceDataManager { get; private set; }
        public ReferencesManager ReferencesManager { get; private set; }
        public SoundManager SoundManager { get; private set; }
        public GameInAppController GameInAppController { get; private set; }
        public AdsManager AdsManager { get; private set; }
        /// <summary>
        /// A single random number from 1 to 999, chosen once per Initialize.
        /// </summary>
        public static int RandomInt { get; private set; }
        private Dictionary<string, object> _mainMenuLoadParams;
        
        private void Start () {
            Initialize();
        }

        private void Initialize() {
            RandomInt = UnityEngine.Random.Range(1, 1000);

            ReferencesManager = new ReferencesManager();
            ReferencesManager.Initialize(this);

            GameInAppController = gameObject.AddComponent<GameInAppController>();
            GameInAppController.Init(this);

            DisplayManager = gameObject.AddComponent<DisplayManager>();
            DisplayManager.Initialize(this);

            GameResourcesManager = gameObject.AddComponent<GameResourcesManager>();
            GameResourcesManager.Initialize(this);

            PlayerProgressManager = gameObject.AddComponent<PlayerProgressManager>();
            PlayerProgressManager.Initialize(this);

            RaceDataManager = new RaceDataManager();
            RaceDataManager.Initialize();

            // SoundManager is fetched rather than added, so it must already be on this object.
            SoundManager = GetComponent<SoundManager>();
            SoundManager.Initialize(this);

            AdsManager = gameObject.AddComponent<AdsManager>();
            AdsManager.Initialize(this);

            LoadMainMenu();
        }

        public void LoadMainMenu(Dictionary<string, object> parameters = null) {
            _mainMenuLoadParams = parameters;
            Application.LoadLevel("MainMenuScene");
        }

        public void CreateNewGame(RaceData raceData) {
            // Saves the game-model name of the garage car (for example, "Cobra_Garage" becomes
            // "Cobra") for the race spawner. This needs GarageManager, which is only set in the
            // main menu.
            PlayerProgressManager.SetSetting("PlayerCar", GarageManager.GetCurrentIngameCar());

            DisplayManager.CloseView("RaceSelectPanel");
            LoadingScreen.SetActive(true);
            Application.LoadLevel(raceData.SceneName);
        }

        private void OnLevelWasLoaded(int level) {
            if (level == 1) {
                OnMainMenuSceneLoaded();
                SoundManager.StopMusic();
                SoundManager.PlayMusic("main_theme", false);
                LoadingScreen.SetActive(false);

                if (_mainMenuLoadParams != null) {
                    // Both keys must be present before anything is logged.
                    if (_mainMenuLoadParams.ContainsKey("XpPointsAdded") && _mainMenuLoadParams.ContainsKey("MoneyAdded")) {
                        Debug.LogWarning(_mainMenuLoadParams["XpPointsAdded"] as string + " " + _mainMenuLoadParams["MoneyAdded"]);
                    }
                }
            }

            if (level > 1) {
                // The garage exists only in the menu scene, so the reference is dropped for races.
                GarageManager = null;
                GameLevelManager = FindObjectOfType<GameLevelManager>();
                GameLevelManager.Initialize(this);
                // The HUD must open before InitializeUi, which looks it up by name.
                DisplayManager.ShowView("GameHudPanel");
                GameLevelManager.InitializeUi();
                SoundManager.StopMusic();
                // 51 to 99 out of 0 to 99 picks happyrock, which is 49 chances in 100.
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    SoundManager.PlayMusic("happyrock", false);
                } else {
                    SoundManager.PlayMusic("main_theme", false);
                }

                LoadingScreen.SetActive(false);
            }
        }

        private void OnMainMenuSceneLoaded() {
            DisplayManager.ShowView("MainPanel");
            DisplayManager.MainCamera = Camera.main;
            
            GarageManager = FindObjectOfType<GarageManager>();
            GarageManager.Initialize(this);
        }
    }
}
