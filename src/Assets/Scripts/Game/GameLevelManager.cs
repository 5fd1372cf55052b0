/*
 * Sets up and watches one race. Initialize reads the waypoints, spawns the player car first and
 * then one enemy per enemy spawn point. It registers each car in Cars and AllCars, counts it in
 * PlacesCount and applies the saved sound setting. InitializeUi binds the HUD controls to the
 * player car and needs the HUD view open first. Each frame, Update takes a wrecked car out of
 * Cars, and the race ends when the player wrecks or becomes the last car left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Game.Cars;
using Assets.Scripts.Game.UI;
using EVP;
using UnityEngine;

namespace Assets.Scripts.Game {
    public class GameLevelManager : MonoBehaviour {
        public List<GameObject> PlayerSpawnPoints;
        public List<GameObject> EnemySpawnPoints;
        public VehicleCameraController CameraController;
        public List<PlayerCarBase> Cars;
        /// <summary>
        /// AllCars and PlacesCount are not reset in Initialize, so AllCars must already exist and
        /// both keep their earlier contents.
        /// </summary>
        public List<PlayerCarBase> AllCars;
        public List<PlayerCarBase> OutCars;
        public GameObject Waypoints;
        public List<Vector3> WaypointsList;

        public bool RaceFinished { get; private set; }

        public int PlacesCount;

        public PlayerCarBase PlayerCar;
        public PlayerNamesManager NamesManager;

        public float LevelTime;

        private GameManager _gameManager;

        public void Initialize(GameManager gameManager) {
            _gameManager = gameManager;
            Cars = new List<PlayerCarBase>();
            OutCars = new List<PlayerCarBase>();
            LevelTime = 0;

            NamesManager = new PlayerNamesManager();
            NamesManager.Initialize();

            WaypointsList = new List<Vector3>();
            // Enumerating a Transform visits its direct children, so waypoints follow the child
            // order.
            foreach (Transform point in Waypoints.transform) {
                WaypointsList.Add(point.position);
            }

            SpawnPlayerCar();
            SpawnEnemyCars();
        }

        public void InitializeUi() {
            // GameHudPanel must already be open, or GetView returns null.
            var carControl = _gameManager.DisplayManager.GetView("GameHudPanel").gameObject.GetComponent<CarControlUi>();
            carControl.Initialize(PlayerCar.GetComponent<VehicleController>());
        }

        private void SpawnPlayerCar() {
            var spawnPoint = PlayerSpawnPoints[UnityEngine.Random.Range(0, PlayerSpawnPoints.Count)];
            // The prefab name comes from the "PlayerCar" setting, which GameManager.CreateNewGame
            // writes before the race scene loads.
            var carGo = _gameManager.GameResourcesManager.InstantiatePrefabByName(_gameManager.PlayerProgressManager.GetSetting("PlayerCar"));
            carGo.transform.position = spawnPoint.transform.position;
            CameraController.target = carGo.transform;
            
            // add player controller, init
            var playerCar = carGo.AddComponent<PlayerCarController>();
            playerCar.Init(_gameManager, _gameManager.PlayerProgressManager.CurrentSave.PlayerName, WaypointsList);
            Cars.Add(playerCar);
            AllCars.Add(playerCar);
            PlayerCar = playerCar;
            PlacesCount++;
            var carAudio = playerCar.GetComponentInChildren<CarAudio>();
            var engineSound = playerCar.GetComponentInChildren<VehicleAudio>();
            // When sound is disabled, the engine sound component and the car audio object are
            // turned off, while the clip template's enabled flag is set to the setting itself.
            engineSound.audioClipTemplate.enabled = _gameManager.PlayerProgressManager.CurrentSave.DisableSound;
            engineSound.enabled = !_gameManager.PlayerProgressManager.CurrentSave.DisableSound;
            carAudio.gameObject.SetActive(!_gameManager.PlayerProgressManager.CurrentSave.DisableSound);

            carGo.tag = "Player";
        }

        private void SpawnEnemyCars() {
            foreach (var enemyPoint in EnemySpawnPoints) {
                var carName = "Snake";
                // An exclusive bound gives 0 to 99. 76–99 pick Cobra, 51–75 Hotrod, 26–50 Rhino,
                // and 0–25 keep Snake.
                var rnd = UnityEngine.Random.Range(0, 100);
                if (rnd > 75) {
                    carName = "Cobra";
                } else if (rnd > 50) {
                    carName = "Hotrod";
                }else if (rnd > 25) {
                    carName = "Rhino";
                }
                var enemyGo = _gameManager.GameResourcesManager.InstantiatePrefabByName(carName);

                enemyGo.transform.position = enemyPoint.transform.position;
                // Removes the standard input component, so the added AI alone drives the enemy.
                Destroy(enemyGo.GetComponent<VehicleStandardInput>());

                // add ai, init
                var enemyAi = enemyGo.AddComponent<EnemyAi>();
                // The name pool holds six names, so more than six enemy spawn points exhaust it.
                enemyAi.Init(_gameManager, NamesManager.GetFreeName(), WaypointsList);
                Cars.Add(enemyAi);
                AllCars.Add(enemyAi);
                PlacesCount++;
                var carAudio = enemyGo.GetComponentInChildren<CarAudio>();
                var engineSound = enemyGo.GetComponentInChildren<VehicleAudio>();
                engineSound.audioClipTemplate.enabled = _gameManager.PlayerProgressManager.CurrentSave.DisableSound;
                engineSound.enabled = !_gameManager.PlayerProgressManager.CurrentSave.DisableSound;
                carAudio.gameObject.SetActive(!_gameManager.PlayerProgressManager.CurrentSave.DisableSound);
            }
        }

        private void Update() {
            foreach (var car in Cars) {
                if (car.IsWrecked) {
                    // Removing from Cars during the foreach is only allowed because the method
                    // returns right after. So at most one wrecked car is handled per frame, and
                    // that frame does not add to LevelTime.
                    Cars.Remove(car);
                    // The wrecked player is not added to OutCars. RaceFinished makes sure the
                    // results view is shown only once.
                    if (car == PlayerCar) {
                        if (!RaceFinished) {
                            _gameManager.DisplayManager.CloseView("GameHudPanel");                            
                            _gameManager.DisplayManager.ShowView("RaceResultsPanel");

                            RaceFinished = true;
                        }
                    } else if (Cars.Count == 1 && Cars[0] == PlayerCar) {
                        OutCars.Add(car);
                        if (!RaceFinished) {
                            _gameManager.DisplayManager.CloseView("GameHudPanel");
                            _gameManager.DisplayManager.ShowView("RaceResultsPanel");

                            RaceFinished = true;
                        }
                    } else {
                        OutCars.Add(car);
                    }
                    return;
                }
            }
            LevelTime += Time.deltaTime;
        }
    }
}
