/*
 * A general yes/no dialog. The caller sets the texts with InitText and assigns OnYesClicked and
 * OnNoClicked. Either button runs its callback, if one is set, and then hides the panel.
 */
using System;

namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class UiAskDialogPanel : UiView
    {
        public UILabel TitleLabel;

        public UILabel WindowText;

        public GameObject YesButton;

        public GameObject NoButton;

        /// <summary>
        /// Public fields set by whoever shows the dialog. They are never cleared here, so a later
        /// showing reuses them unless they are reassigned.
        /// </summary>
        public Action OnYesClicked;
        public Action OnNoClicked;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);

            UIEventListener.Get(this.YesButton).onClick += this.YesButtonClicked;
            UIEventListener.Get(this.NoButton).onClick += this.NoButtonClicked;
        }

        public void InitText(string title, string text)
        {
            // title and text are localization keys, not display strings.
            this.TitleLabel.text = Localization.Get(title);
            this.WindowText.text = Localization.Get(text);
        }

        private void YesButtonClicked(GameObject go)
        {
            if (this.OnYesClicked != null)
            {
                this.OnYesClicked();
            }

            this.Hide();
        }

        private void NoButtonClicked(GameObject go)
        {
            if (this.OnNoClicked != null)
            {
                this.OnNoClicked();
            }

            this.Hide();
        }
    }
}
