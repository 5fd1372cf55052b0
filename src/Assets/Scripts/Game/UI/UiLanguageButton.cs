/*
 * A language picker button that steps through a fixed list on each click. Initialize applies the
 * language stored in the save to Localization and shows its flag. ChangeLanguage moves to the next
 * language, applies it, stores it in the save, writes the save and raises OnLanguageChanged for
 * any listener.
 */
namespace Assets.Scripts.Game.UI
{
    using System;
    using System.Collections.Generic;

    using UnityEngine;

    public class UiLanguageButton : MonoBehaviour
    {
        public UISprite FlagSprite;

        public UILabel LanguageLabel;

        /// <summary>
        /// Raised after the new language is applied and saved; null when nothing has subscribed.
        /// </summary>
        public Action OnLanguageChanged;

        private GameManager _gameManager;

        private List<string> _languages;

        private Dictionary<string, string> _langToFlags;

        /// <summary>
        /// Kept equal to Localization.language and CurrentSave.CurrentLanguage, which are updated
        /// together with it.
        /// </summary>
        private string _currentLanguage;

        public void Initialize(GameManager gameManager)
        {
            this._gameManager = gameManager;
            // The order here sets the cycle order. Each name must also be a key in _langToFlags, or
            // Refresh throws.
            this._languages = new List<string>()
                                 {
                                     "Russian",
                                     "English",
                                     "Italian",
                                     "German",
                                     "French",
                                     "Spanish",
                                     "Portuguese",
                                     "Polish",
                                     "Turkish"
                                 };

            this._langToFlags = new Dictionary<string, string>()
                                   {
                                       { "Russian", "Flag_Russia" },
                                       { "English", "Flag_UsEng" },
                                       { "Italian", "Flag_Italy" },
                                       { "German", "Flag_Germany" },
                                       { "French", "Flag_France" },
                                       { "Spanish", "Flag_Spain" },
                                       { "Portuguese", "Flag_Portugal" },
                                       { "Polish", "Flag_Poland" },
                                       { "Turkish", "Flag_Turkey" }
                                   };

            // The click handler goes on this button's own GameObject.
            UIEventListener.Get(this.gameObject).onClick += this.ChangeLanguage;
            this._currentLanguage = this._gameManager.PlayerProgressManager.CurrentSave.CurrentLanguage;
            // Applied before Refresh so the label text is fetched in the saved language.
            Localization.language = this._currentLanguage;
            this.Refresh();
        }

        private void ChangeLanguage(GameObject go)
        {
            // Wraps from the last entry to the first: "Turkish" is index 8, becomes 9, and 9 is
            // not below Count, so the next language is "Russian". A language missing from the list
            // gives IndexOf -1, so that click also lands on index 0.
            var index = this._languages.IndexOf(this._currentLanguage);
            index++;
            if (index >= this._languages.Count)
            {
                index = 0;
            }

            this._currentLanguage = this._languages[index];
            Localization.language = this._currentLanguage;
            // Runs after Localization.language changes, so the label text comes from the new
            // language.
            this.Refresh();
            this._gameManager.PlayerProgressManager.CurrentSave.CurrentLanguage = this._currentLanguage;
            this._gameManager.PlayerProgressManager.SaveCurrentProgress();
            if (this.OnLanguageChanged != null)
            {
                this.OnLanguageChanged();
            }
        }

        private void Refresh()
        {
            // Fetched again on every call because the text depends on the active language.
            this.LanguageLabel.text = Localization.Get("change_language");
            this.FlagSprite.spriteName = this._langToFlags[this._currentLanguage];
        }
    }
}
