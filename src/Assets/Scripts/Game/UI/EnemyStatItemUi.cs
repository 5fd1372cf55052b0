/*
 * Shows one opponent's name, health label and health bar, and makes the widget follow that
 * opponent's transform through FollowTargetCustom. Init sets everything once, and Update then
 * redraws health every frame.
 */
using Assets.Scripts.Game.Tools;

namespace Assets.Scripts.Game.UI
{
    using Assets.Scripts.Game.Cars;

    using UnityEngine;

    [RequireComponent(typeof(FollowTargetCustom))]
    public class EnemyStatItemUi : MonoBehaviour
    {
        public UILabel NameLabel;

        public UILabel HealthLabel;

        private PlayerCarBase _enemy;

        private bool _initialized;

        private UIProgressBar _progressBar;

        public void Init(PlayerCarBase enemy)
        {
            this._enemy = enemy;
            this.NameLabel.text = this._enemy.PlayerName;
            GetComponent<FollowTargetCustom>().target = enemy.transform;
            // Needs a UIProgressBar on this same GameObject; RequireComponent only guarantees
            // FollowTargetCustom.
            this._progressBar = GetComponent<UIProgressBar>();
            this._initialized = true;
        }

        private void Update()
        {
            // Nothing updates before Init has bound an enemy.
            if (this._initialized)
            {
                this.HealthLabel.text = this._enemy.Health.ToString("0") + "/" + this._enemy.MaxHealth.ToString("0");
                this._progressBar.value = this._enemy.Health / this._enemy.MaxHealth;
            }
        }
    }
}
