/*
 * Opens and closes UI views by name and moves the main camera between fixed garage poses.
 * Initialize must run first: it fills the name-to-resource-path table and finds the UI camera that
 * every view is attached under. ShowView loads and instantiates a prefab, initializes it, and
 * records it as open. GetView, CloseView and ViewClosed then work only on that record.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Game.Tools;
using Assets.Scripts.Game.UI;

namespace Assets.Scripts.Game {
    public class DisplayManager : MonoBehaviour {
        public Camera MainCamera;

        private GameManager _gameManager;

        private Transform _uiCameraTransform;
        /// <summary>
        /// Maps view names to Resources paths. Registering a name a second time overwrites it with
        /// the same path.
        /// </summary>
        private Dictionary<string, string> _viewPaths;
        private Dictionary<string, UiView> _openedViews;

        public void Initialize(GameManager gameManager) {
            _gameManager = gameManager;
            _viewPaths = new Dictionary<string, string>();
            _viewPaths["MainPanel"] = "Prefabs/UI/MainPanel";
            _viewPaths["RaceSelectPanel"] = "Prefabs/UI/RaceSelectPanel";
            _viewPaths["GameHudPanel"] = "Prefabs/UI/GameHudPanel";
            _viewPaths["GaragePanel"] = "Prefabs/UI/GaragePanel";
            _viewPaths["ShopPanel"] = "Prefabs/UI/ShopPanel";
            _viewPaths["AskDialogPanel"] = "Prefabs/UI/AskDialogPanel";

            _viewPaths["RaceSelectPanel"] = "Prefabs/UI/RaceSelectPanel";
            _viewPaths["MainOptionsPanel"] = "Prefabs/UI/MainOptionsPanel";
            _viewPaths["RaceResultsPanel"] = "Prefabs/UI/RaceResultsPanel";
            _viewPaths["IngameOptionsPanel"] = "Prefabs/UI/IngameOptionsPanel";
            
            _openedViews = new Dictionary<string, UiView>();
            // Needs a UI root with a UI camera already in the scene when Initialize runs.
            _uiCameraTransform = UIRoot.list[0].gameObject.GetComponentInChildren<UICamera>().transform;
        }

        /// <summary>
        /// Every call makes a new instance. If the name is already open, the record is replaced and
        /// the earlier instance stays in the scene untracked. An unknown name returns null.
        /// </summary>
        public UiView ShowView(string viewName) {
            if(_viewPaths.ContainsKey(viewName)) {
                var prefab = Resources.Load<GameObject>(_viewPaths[viewName]);
                var viewGo = (GameObject)Instantiate(prefab);
                // Resets the local pose after parenting, so the view sits at the UI camera's
                // origin at unit scale.
                viewGo.transform.parent = _uiCameraTransform;
                viewGo.transform.localPosition = Vector3.zero;
                viewGo.transform.localRotation = Quaternion.identity;
                viewGo.transform.localScale = Vector3.one;
                var view = viewGo.GetComponent<UiView>();
                view.Initialize(_gameManager, viewName);
                _openedViews[viewName] = view;
                return view;
            }
            return null;
        }

        public UiView GetView(string viewName) {
            if(_openedViews.ContainsKey(viewName)) {
                return _openedViews[viewName];
            }

            return null;
        }

        /// <summary>
        /// Only forgets the view. CloseView both hides it and forgets it.
        /// </summary>
        public void ViewClosed(string viewName) {
            if (_openedViews.ContainsKey(viewName)) {                
                _openedViews.Remove(viewName);
            }            
        }

        public void CloseView(string viewName) {
            if (_openedViews.ContainsKey(viewName)) {                
                _openedViews[viewName].Hide();                
                _openedViews.Remove(viewName);
            }
        }

        public void SwitchCameraPositionTo(GarageCameraPosition position) {
            Vector3 cameraPos;
            Vector3 cameraRotation;
            switch (position) {
                case GarageCameraPosition.MainMenu:
                    cameraPos = new Vector3(0.157f, 1.42f, -8.9f);
                    cameraRotation = new Vector3(0, .96f, 0);
                    break;
                case GarageCameraPosition.GaragePanel:
                    cameraPos = new Vector3(-.69f, 2.39f, -9.95f);
                    cameraRotation = new Vector3(15.25f, .96f, 0);
                    break;
                default:
                    // Only the two listed positions have poses; any other value throws.
                    throw new ArgumentOutOfRangeException("position");
            }
            MoveCameraTo(cameraPos, cameraRotation);
        }

        private void MoveCameraTo(Vector3 pos, Vector3 rotation) {
            // Both coroutines start on the same frame with the same argument 1, so position and
            // rotation change together.
            StartCoroutine(MoveObject.use.TranslateTo(MainCamera.gameObject.transform, pos, 1, MoveObject.MoveType.Time));
            StartCoroutine(MoveObject.use.Rotation(MainCamera.gameObject.transform, rotation, 1));
        }
    }
}
