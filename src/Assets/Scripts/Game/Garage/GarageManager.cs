/*
 * Shows one garage car at a time on a placer object, from a fixed list of six car models. On
 * Initialize it instantiates every garage prefab under the placer, hidden, and then shows Snake.
 * Next and previous move a wrapping index, hide the current car and show the new one. Each show
 * fires OnCarChangeAction with the matching model data.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game.Cars.ModelsData;
using UnityEngine;

namespace Assets.Scripts.Game.Garage {
    public class GarageManager : MonoBehaviour {
        public GameObject CarPlacer;
        public Action<BaseCarData> OnCarChangeAction;

        private GameManager _gameManager;

        private List<BaseCarData> _carsData;
        private Dictionary<string, GameObject> _carsDictionary;
        private List<string> _carNames;
        public string CurrentCar { get; private set; }
        /// <summary>
        /// Index into both _carNames and _carsData. LoadCar appends names in _carsData order, so
        /// the two lists stay aligned.
        /// </summary>
        private int _currentIndex;

        public void Initialize(GameManager gameManager) {
            _gameManager = gameManager;
            InstantiateCars();
        }

        private void InstantiateCars() {
            _carsDictionary = new Dictionary<string, GameObject>();
            _carNames = new List<string>();
            _carsData = new List<BaseCarData> {
                new ModelSnake(),
                new ModelHotrod(),
                new ModelCobra(),
                new ModelRhino(),
                new ModelKnight(),
                new ModelComet()
            };
            LoadAllCars();
        }

        private void LoadAllCars() {

            foreach (var carData in _carsData) {
                LoadCar(carData.CarPrefabName + "_Garage");
            }

            ShowCarByName("Snake_Garage");
        }

        public void ShowNextCar() {
            // Wraps around: at the last index (5) the next step goes to 0.
            _currentIndex++;
            if (_currentIndex >= _carNames.Count) {
                _currentIndex = 0;
            }
            // Hides the current car before showing the next, so only one car is active.
            ShowCarByName(CurrentCar, false);
            ShowCarByName(_carNames[_currentIndex]);
        }

        public void ShowPrevCar() {
            _currentIndex--;
            if (_currentIndex < 0) {
                _currentIndex = _carNames.Count - 1;
            }
            ShowCarByName(CurrentCar, false);
            ShowCarByName(_carNames[_currentIndex]);
        }

        public string GetCurrentIngameCar() {
            // Cuts at the first underscore, so "Knight_Garage" gives "Knight". A name without an
            // underscore makes IndexOf return -1 and Remove throw.
            return CurrentCar.Remove(CurrentCar.IndexOf("_"));
        }

        public BaseCarData GetCurrentCarData() {
            return _carsData[_currentIndex];
        }

        private void LoadCar(string carName) {
            var loadedCar = _gameManager.GameResourcesManager.InstantiatePrefabByName(carName);
            loadedCar.transform.parent = CarPlacer.transform;
            loadedCar.transform.localPosition = Vector3.zero;
            _carsDictionary[carName] = loadedCar;
            _carNames.Add(carName);
            loadedCar.SetActive(false);
        }

        private void ShowCarByName(string carName, bool show = true) {
            // Showing also resets the car's pose and fires the change callback. Hiding only
            // deactivates.
            _carsDictionary[carName].SetActive(show);
            if (show) {
                _currentIndex = _carNames.IndexOf(carName);
                CurrentCar = carName;

                var trans = _carsDictionary[carName].transform;
                trans.localPosition = Vector3.zero;
                trans.localRotation = Quaternion.identity;

                if (OnCarChangeAction != null) {
                    OnCarChangeAction(_carsData[_currentIndex]);
                }
            }
        }
    }
}
