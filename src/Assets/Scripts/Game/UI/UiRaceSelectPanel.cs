/*
 * Lets the player pick a race and start it. Initialize binds each race entry from the race data
 * manager to a race view, routes the select and buy buttons of every view to OnRaceClicked, and
 * then simulates a click on the first view. OnRaceClicked selects an opened race, or tries to buy
 * a locked one through BuyRace, which charges money and saves progress. The start button hands the
 * last selected race to CreateNewGame.
 */
namespace Assets.Scripts.Game.UI
{
    using System.Collections.Generic;
    using Levels;
    using UnityEngine;

    public class UiRaceSelectPanel : UiView
    {
        #region Prefab variables

        public GameObject StartRaceButton;
        public GameObject BackButton;
        public List<UiRaceView> RaceViews;

        public UILabel MoneyLabel;

        public UIScrollView ScrollView;

        #endregion

        /// <summary>
        /// Set only when an opened race is clicked; clicking a locked race that is not bought keeps
        /// the previous selection.
        /// </summary>
        private RaceData _selectedRace;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);

            UIEventListener.Get(StartRaceButton).onClick += StartRaceClicked;
            UIEventListener.Get(BackButton).onClick += BackButtonClicked;

            MoneyLabel.text = GameManager.PlayerProgressManager.GetRealMoney().ToString();
            GameManager.PlayerProgressManager.OnMoneyChanged += MoneyChanged;

            // RaceViews must hold at least as many entries as RaceData; any extra views are left
            // uninitialized.
            for (var i = 0; i < gameManager.RaceDataManager.RaceData.Count; i++)
            {
                var raceView = RaceViews[i];
                raceView.Initialize(gameManager.RaceDataManager.RaceData[i], gameManager);
                UIEventListener.Get(raceView.SelectButton.gameObject).onClick += OnRaceClicked;
                UIEventListener.Get(raceView.BuyButton.gameObject).onClick += OnRaceClicked;
            }

            // Selects the first race at startup; if that race is still locked, this same call
            // tries to buy it.
            OnRaceClicked(RaceViews[0].SelectButton.gameObject);

            ScrollView.MoveRelative(new Vector3(-2000f, 0f, 0f));
        }

        private void OnRaceClicked(GameObject go)
        {
            // A select-button click resolves through the parent's UiRaceView. The loop below
            // replaces it with the view whose BuyButton is the clicked object, so buy-button
            // clicks also map to their own view. Every outline is reset to white first, so at most
            // one race stays highlighted.
            var raceView = go.transform.parent.GetComponent<UiRaceView>();

            foreach (var view in RaceViews)
            {
                view.BackgroundOutline.color = Color.white;
                if (view.BuyButton == go)
                    raceView = view;
            }


            if (raceView.IsOpened)
            {
                _selectedRace = raceView.RaceData;

                raceView.BackgroundOutline.color = raceView.SelectedColor;
            }
            else
            {
                BuyRace(raceView.RaceData);
                raceView.Refresh();

                // Refresh recomputes IsOpened from the save, so the purchase result is checked
                // here rather than inside BuyRace.
                if (raceView.IsOpened)
                {
                    _selectedRace = raceView.RaceData;
                    raceView.BackgroundOutline.color = raceView.SelectedColor;
                }
                else
                    raceView.BackgroundOutline.color = Color.gray;
            }
        }

        /// <summary>
        /// Races that are already owned are skipped. At or above the required level, a free race is
        /// added without charge and a paid one costs Price; below that level, the race costs
        /// EarlyAccessPrice. Example: with Price 500, required level 5 and EarlyAccessPrice 1200, a
        /// level-3 player with 1000 money takes the early-access branch, and because 1000 &lt; 1200
        /// the shop dialog opens instead.
        /// </summary>
        private void BuyRace(RaceData raceData)
        {
            if (!GameManager.PlayerProgressManager.CurrentSave.Races.Contains(raceData.RaceName))
            {
                if (raceData.LevelXpRequirement <= GameManager.PlayerProgressManager.CurrentSave.XpLevel)
                {
                    if (raceData.Price == 0)
                    {
                        GameManager.PlayerProgressManager.CurrentSave.Races.Add(raceData.RaceName);
                        GameManager.PlayerProgressManager.SaveCurrentProgress();
                    }
                    else if (GameManager.PlayerProgressManager.GetRealMoney() >= raceData.Price)
                    {
                        GameManager.PlayerProgressManager.RemoveMoney(raceData.Price);
                        GameManager.PlayerProgressManager.CurrentSave.Races.Add(raceData.RaceName);
                        GameManager.PlayerProgressManager.SaveCurrentProgress();
                    }
                    else
                        ShowGoToShopDialog();
                }
                else
                {
                    if (GameManager.PlayerProgressManager.GetRealMoney() >=
                        raceData.EarlyAccessPrice)
                    {
                        GameManager.PlayerProgressManager.RemoveMoney(raceData.EarlyAccessPrice);
                        GameManager.PlayerProgressManager.CurrentSave.Races.Add(raceData.RaceName);
                        GameManager.PlayerProgressManager.SaveCurrentProgress();
                    }
                    else
                        ShowGoToShopDialog();
                }
            }
        }

        private void MoneyChanged()
        {
            MoneyLabel.text = GameManager.PlayerProgressManager.GetRealMoney().ToString();
        }

        private void StartRaceClicked(GameObject go)
        {
            GameManager.CreateNewGame(_selectedRace);
        }

        private void BackButtonClicked(GameObject go)
        {
            Hide();
            GameManager.DisplayManager.ShowView("GaragePanel");
        }

        private void OnDestroy()
        {
            GameManager.PlayerProgressManager.OnMoneyChanged -= MoneyChanged;
        }
    }
}
