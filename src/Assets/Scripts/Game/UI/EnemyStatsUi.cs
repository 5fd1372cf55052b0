/*
 * Binds each opponent in the level to one EnemyStatItemUi view, leaving out the player's own car.
 */
namespace Assets.Scripts.Game.UI
{
    using System.Collections.Generic;

    using Assets.Scripts.Game.Cars;

    using UnityEngine;

    public class EnemyStatsUi : MonoBehaviour
    {
        public List<EnemyStatItemUi> Views;

        private GameManager _gameManager;

        private List<PlayerCarBase> _enemies;

        public void Init(GameManager gameManager)
        {
            this._gameManager = gameManager;
            // Copies Cars, so removing the player does not change the level manager's list.
            this._enemies = new List<PlayerCarBase>(this._gameManager.GameLevelManager.Cars);
            this._enemies.Remove(this._gameManager.GameLevelManager.PlayerCar);

            // Fills exactly four views in list order; fewer than four views or four opponents
            // throws an out-of-range error.
            for (int i = 0; i < 4; i++)
            {
                this.Views[i].Init(this._enemies[i]);
            }
        }
    }
}
