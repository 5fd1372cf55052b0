/*
 * Loads car prefabs by name from a fixed table of Resources paths, caching each loaded prefab.
 * Each car exists both as an in-race model and as a "_Garage" display model.
 * InstantiatePrefabByName builds on LoadPrefabByName and returns a fresh copy reset to the origin.
 * Initialize must run first because it creates both dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game {
    public class GameResourcesManager : MonoBehaviour {
        private GameManager _gameManager;
        private Dictionary<string, string> _prefabPaths;
        private Dictionary<string, GameObject> _loadedPrefabs;

        public void Initialize(GameManager gameManager) {
            _gameManager = gameManager;
            InitializePaths();
        }

        /// <summary>
        /// Garage variants use the game name plus "_Garage". GarageManager.GetCurrentIngameCar
        /// relies on that suffix to recover the game name.
        /// </summary>
        private void InitializePaths() {
            _prefabPaths = new Dictionary<string, string>();
            _loadedPrefabs = new Dictionary<string, GameObject>();
            _prefabPaths["PartyVan"] = "Prefabs/Cars/Game/Model_PartyVan";
            _prefabPaths["RedBoost"] = "Prefabs/Cars/Game/Model_RedBoost";
            _prefabPaths["Snake"] = "Prefabs/Cars/Game/Model_Snake";
            _prefabPaths["RustyClassic"] = "Prefabs/Cars/Game/Model_RustyClassic";
            _prefabPaths["Hotrod"] = "Prefabs/Cars/Game/Model_Hotrod";
            _prefabPaths["Cobra"] = "Prefabs/Cars/Game/Model_Cobra";
            _prefabPaths["Knight"] = "Prefabs/Cars/Game/Model_Knight";
            _prefabPaths["Comet"] = "Prefabs/Cars/Game/Model_Comet";
            _prefabPaths["FamilyGuy"] = "Prefabs/Cars/Game/Model_FamilyGuy";
            _prefabPaths["Bimmer"] = "Prefabs/Cars/Game/Model_Bimmer";
            _prefabPaths["Rhino"] = "Prefabs/Cars/Game/Model_Rhino";

            _prefabPaths["PartyVan_Garage"] = "Prefabs/Cars/Garage/Model_PartyVan_Garage";
            _prefabPaths["RedBoost_Garage"] = "Prefabs/Cars/Garage/Model_RedBoost_Garage";
            _prefabPaths["Snake_Garage"] = "Prefabs/Cars/Garage/Model_Snake_Garage";
            _prefabPaths["RustyClassic_Garage"] = "Prefabs/Cars/Garage/Model_RustyClassic_Garage";
            _prefabPaths["Hotrod_Garage"] = "Prefabs/Cars/Garage/Model_Hotrod_Garage";
            _prefabPaths["Cobra_Garage"] = "Prefabs/Cars/Garage/Model_Cobra_Garage";
            _prefabPaths["Knight_Garage"] = "Prefabs/Cars/Garage/Model_Knight_Garage";
            _prefabPaths["Comet_Garage"] = "Prefabs/Cars/Garage/Model_Comet_Garage";
            _prefabPaths["FamilyGuy_Garage"] = "Prefabs/Cars/Garage/Model_FamilyGuy_Garage";
            _prefabPaths["Bimmer_Garage"] = "Prefabs/Cars/Garage/Model_Bimmer_Garage";
            _prefabPaths["Rhino_Garage"] = "Prefabs/Cars/Garage/Model_Rhino_Garage";
        }

        /// <summary>
        /// The first request for a registered name loads and caches the prefab. A null load result
        /// is cached too and is not retried. Unknown names are never cached and return null every
        /// time.
        /// </summary>
        public GameObject LoadPrefabByName(string name) {
            if(!_loadedPrefabs.ContainsKey(name)) {
                if (_prefabPaths.ContainsKey(name)) {
                    var loaded = Resources.Load<GameObject>(_prefabPaths[name]);
                    _loadedPrefabs[name] = loaded;
                    return loaded;
                }
                return null;
            }
            return _loadedPrefabs[name];
        }

        public GameObject InstantiatePrefabByName(string name) {
            var prefab = LoadPrefabByName(name);
            if (prefab != null) {
                // Callers place the copy afterwards. For example, SpawnPlayerCar sets its world
                // position.
                var newPrefab = (GameObject)Instantiate(prefab);
                newPrefab.transform.localPosition = Vector3.zero;
                newPrefab.transform.localRotation = Quaternion.identity;
                newPrefab.transform.localScale = Vector3.one;
                return newPrefab;
            }
            // Null here means the name is unknown or its prefab failed to load.
            return null;
        }
    }
}
