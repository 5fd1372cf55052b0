/*
 * A two-state toggle row. Initialize localizes the option name, stores the localization keys for
 * the on and off captions and shows the starting state; each click flips the state, redraws the
 * caption in green for on or red for off, and passes the new state to StateSwitch.
 */
namespace Assets.Scripts.Game.UI
{
    using System;
    using UnityEngine;

    public class UiOptionItem : MonoBehaviour
    {
        #region Prefab variables

        public UILabel NameLabel;
        public UILabel ButtonLabel;
        public GameObject SwitchButton;

        #endregion

        #region Settings vars

        /// <summary>
        /// Invoked after every click with the new state; it may be left null, and clicks then only
        /// redraw the caption.
        /// </summary>
        public Action<bool> StateSwitch;

        #endregion

        private bool _isOn;

        private string _onName;
        private string _offName;

        public void Initialize(string optionName, string onNameState, string offNameState, bool isOn)
        {
            NameLabel.text = Localization.Get(optionName);
            _onName = onNameState;
            _offName = offNameState;
            SetState(isOn);
            _isOn = isOn;

            UIEventListener.Get(SwitchButton).onClick += OnSwitchClick;
        }

        private void OnSwitchClick(GameObject go)
        {
            _isOn = !_isOn;
            SetState(_isOn);

            if (StateSwitch != null)
                StateSwitch.Invoke(_isOn);
        }

        private void SetState(bool isOn)
        {
            if (isOn)
            {
                ButtonLabel.text = Localization.Get(_onName);
                ButtonLabel.color = Color.green;
            }
            else
            {
                ButtonLabel.text = Localization.Get(_offName);
                ButtonLabel.color = Color.red;
            }
        }
    }
}
