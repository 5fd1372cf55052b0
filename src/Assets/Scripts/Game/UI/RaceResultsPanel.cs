/*
 * Builds the results table after a race, credits the player's reward and passes the earned amounts
 * on when leaving. InitResults ranks cars by repeatedly taking the healthiest one left. Cars in
 * OutCars get their place from the order in which they left, the others take the next row number,
 * and each place maps to a fixed coin and XP reward. The player's amounts are stored: Exit passes
 * them to LoadMainMenu unchanged, and a completed rewarded ad passes them doubled. The x2 button
 * appears only if an ad was ready at Initialize.
 */
namespace Assets.Scripts.Game.UI
{
    using System.Collections.Generic;

    using Assets.Scripts.Game.Cars;

    using UnityEngine;

    public class RaceResultsPanel : UiView
    {
        public UIGrid ButtonsBottomGrid;

        public GameObject X2Button;

        public GameObject ExitButton;

        public UIGrid RaceResultsPlayersGrid;

        public GameObject RaceResultItemPrefab;

        public UILabel MoneyEarnedLabel;

        public UILabel XPPointsLabel;

        /// <summary>
        /// One row per car, in the order InitResults picked them; its Count also gives the next row
        /// number for cars not in OutCars.
        /// </summary>
        private List<UiRaceResultPlayerItem> _raceResultItems;

        /// <summary>
        /// _moneyToAdd holds the reward of the row being built; _playerMoneyToAdd and
        /// _xpPointsToAdd keep only the player's amounts.
        /// </summary>
        private int _moneyToAdd;
        private int _playerMoneyToAdd;
        private int _xpPointsToAdd;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);

            this.X2Button.SetActive(this.GameManager.AdsManager.IsAdReady());
            // Reposition reflows the grid after X2Button may have been hidden, so the remaining
            // buttons close the gap.
            this.ButtonsBottomGrid.Reposition();
            UIEventListener.Get(this.X2Button).onClick += this.X2Clicked;
            UIEventListener.Get(this.ExitButton).onClick += this.ExitClicked;
            this.InitResults();
        }

        private void InitResults()
        {
            this._raceResultItems = new List<UiRaceResultPlayerItem>();
            // Copies AllCars because the loop removes each ranked car from this list until it is
            // empty.
            var players = new List<PlayerCarBase>(this.GameManager.GameLevelManager.AllCars);
            // Reset so that no XP is reported if the player's car is not among AllCars.
            this._xpPointsToAdd = 0;
            while (players.Count > 0)
            {
                var first = this.GetFirstPlace(players);
                var item = NGUITools.AddChild(this.RaceResultsPlayersGrid.gameObject, this.RaceResultItemPrefab).GetComponent<UiRaceResultPlayerItem>();
                int xp = 0;
                if (this.GameManager.GameLevelManager.OutCars.Contains(first))
                {
                    // Places count back from the end. With PlacesCount 5, the first car added to
                    // OutCars (index 0) gets place 5 and the second gets place 4.
                    int place = this.GameManager.GameLevelManager.PlacesCount - this.GameManager.GameLevelManager.OutCars.IndexOf(first);
                    if (place == 1)
                    {
                        // Place 1 pays 1000 coins and 80 XP, stepping down to 300 coins and 40 XP
                        // at place 5, as for the cars still racing.
                        this._moneyToAdd = 1000;
                        xp = 80;
                    }

                    if (place == 2)
                    {
                        this._moneyToAdd = 800;
                        xp = 70;
                    }

                    if (place == 3)
                    {
                        this._moneyToAdd = 600;
                        xp = 60;
                    }

                    if (place == 4)
                    {
                        this._moneyToAdd = 500;
                        xp = 50;
                    }

                    if (place == 5)
                    {
                        this._moneyToAdd = 300;
                        xp = 40;
                    }

                    // Only the player's own row credits money and XP and fills the earned labels.
                    // _playerMoneyToAdd and _xpPointsToAdd keep the player's amounts for the exit
                    // and ad paths.
                    if (first == this.GameManager.GameLevelManager.PlayerCar)
                    {
                        this.GameManager.PlayerProgressManager.AddMoney(this._moneyToAdd);
                        this.GameManager.PlayerProgressManager.AddXpPoints(xp);
                        this.MoneyEarnedLabel.text = this._moneyToAdd.ToString();
                        this.XPPointsLabel.text = xp.ToString();
                        this._xpPointsToAdd = xp;
                        this._playerMoneyToAdd = this._moneyToAdd;
                    }

                    item.Initialize(place, first.PlayerName, xp);
                    item.gameObject.name = place + "_player_stat";
                }
                else
                {
                    // A car not in OutCars takes the next row. With two rows already built, Count
                    // is 2, so the car is placed third with 600 coins and 60 XP.
                    if (this._raceResultItems.Count == 0)
                    {
                        this._moneyToAdd = 1000;
                        xp = 80;
                    }

                    if (this._raceResultItems.Count == 1)
                    {
                        this._moneyToAdd = 800;
                        xp = 70;
                    }

                    if (this._raceResultItems.Count == 2)
                    {
                        this._moneyToAdd = 600;
                        xp = 60;
                    }

                    if (this._raceResultItems.Count == 3)
                    {
                        this._moneyToAdd = 500;
                        xp = 50;
                    }

                    if (this._raceResultItems.Count == 4)
                    {
                        this._moneyToAdd = 300;
                        xp = 40;
                    }

                    if (first == this.GameManager.GameLevelManager.PlayerCar)
                    {
                        this.GameManager.PlayerProgressManager.AddMoney(this._moneyToAdd);
                        this.GameManager.PlayerProgressManager.AddXpPoints(xp);
                        this.MoneyEarnedLabel.text = this._moneyToAdd.ToString();
                        this.XPPointsLabel.text = xp.ToString();
                        this._xpPointsToAdd = xp;
                        this._playerMoneyToAdd = this._moneyToAdd;
                    }

                    // The place shown is Count + 1, the 1-based row number.
                    item.Initialize(this._raceResultItems.Count + 1, first.PlayerName, xp);
                    item.gameObject.name = this._raceResultItems.Count + "_player_stat";
                }

                this._raceResultItems.Add(item);
                // Removing the ranked car lets the next GetFirstPlace call pick the next
                // healthiest.
                players.Remove(first);
            }

            this.RaceResultsPlayersGrid.Reposition();
        }

        /// <summary>
        /// Returns the car with the highest Health. On a tie the earliest car in the list wins,
        /// since only a strictly greater value replaces it. The list must not be empty, which the
        /// loop in InitResults guarantees.
        /// </summary>
        private PlayerCarBase GetFirstPlace(List<PlayerCarBase> players)
        {
            var firstPlayer = players[0];
            float currentHealth = players[0].Health;
            foreach (var player in players)
            {
                if (player.Health > currentHealth)
                {
                    currentHealth = player.Health;
                    firstPlayer = player;
                }
            }

            return firstPlayer;
        }

        private void X2Clicked(GameObject go)
        {
            // Subscribes before showing the ad so the result callback cannot be missed;
            // OnX2ShowAdFinished removes the handler again.
            this.GameManager.AdsManager.AdWasShown += this.OnX2ShowAdFinished;
            this.GameManager.AdsManager.ShowRewardedAd(_playerMoneyToAdd, _xpPointsToAdd);
        }

        private void ExitClicked(GameObject go)
        {
            // Passes the amounts already credited in InitResults, not doubled.
            this.GameManager.LoadMainMenu(new Dictionary<string, object>() { { "XpPointsAdded", this._xpPointsToAdd }, { "MoneyAdded", this._playerMoneyToAdd } });
            this.Hide();
        }

        private void OnX2ShowAdFinished(bool completed)
        {
            // Unsubscribing first means a later ad result does not run this handler again.
            this.GameManager.AdsManager.AdWasShown -= this.OnX2ShowAdFinished;
            if (completed)
            {
                // Only a completed ad doubles the values, so 600 coins and 60 XP become 1200 and
                // 120. Otherwise the plain amounts are passed, as on Exit.
                this.GameManager.LoadMainMenu(new Dictionary<string, object>()
                                                  {
                                                      {
                                                          "XpPointsAdded",
                                                          this._xpPointsToAdd * 2
                                                      },
                                                      {
                                                          "MoneyAdded",
                                                          this._playerMoneyToAdd * 2
                                                      }
                                                  });
            }
            else
            {
                this.GameManager.LoadMainMenu(new Dictionary<string, object>() { { "XpPointsAdded", this._xpPointsToAdd }, { "MoneyAdded", this._playerMoneyToAdd } });
            }

            this.Hide();
        }
    }
}
