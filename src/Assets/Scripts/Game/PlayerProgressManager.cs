/*
 * Keeps the player's money, XP and level, along with car, race, name, language and sound choices,
 * and stores them as JSON encrypted with AES.Encrypt in PlayerPrefs under one key. Initialize must
 * run first: it loads that entry or, on first launch, builds a default save and writes it straight
 * away. Money, XP points and level live as decimal strings that each change parses, updates and
 * writes back. SaveCurrentProgress copies these strings into CurrentSave before serialising, so
 * every change method ends with a save. Money changes fire OnMoneyChanged after the save, and
 * string settings sit in a dictionary that this class never writes out.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Game.Progress;
using Assets.Scripts.Game.Tools;
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class PlayerProgressManager : MonoBehaviour
	{
		/// <summary>
		/// This is null until Initialize runs. Its Money, XpPoints and XpLevel fields are refreshed
		/// from the string fields only at each save.
		/// </summary>
		public PlayerSaveData CurrentSave;

		/// <summary>
		/// This is invoked after every money change, and AddMoneyAndXpPoints also invokes it when
		/// only XP changed.
		/// </summary>
		public Action OnMoneyChanged;

		private GameManager _gameManager;
		private Dictionary<string, string> _strValues;
		private string _currentMoney;
		private string _currentXpPoints;
		private string _currentXpLevel;

		/// <summary>
		/// These are the minimum XP points for each level. For example, 1499 points is level 2,
		/// 3000 is level 4, and 20000 or more stays at level 8.
		/// </summary>
		private Dictionary<int, int> _xpLevelData = new Dictionary<int, int>
		{
			{1,0},
			{2,500},
			{3,1500},
			{4,3000},
			{5,5000},
			{6,8000},
			{7,12000},
			{8,20000}
		};

		public void Initialize(GameManager gameManager)
		{
			_gameManager = gameManager;
			_strValues = new Dictionary<string, string>();

			LoadSave();
		}

		/// <summary>
		/// A name that was never set gives an empty string, not null.
		/// </summary>
		public string GetSetting(string settingName)
		{
			return !_strValues.ContainsKey(settingName)
				? string.Empty
				: _strValues[settingName];
		}

		public void SetSetting(string settingName, string settingValue)
		{
			_strValues[settingName] = settingValue;
		}

		public void LoadSave()
		{
			if (PlayerPrefs.HasKey("PlayerSaveData"))
			{
				string cipherText = PlayerPrefs.GetString("PlayerSaveData");
				
				// This decrypts with the same key string that SaveCurrentProgress encrypts with.
				string result = AES.Decrypt(cipherText, "SAVE_ENCRYPTION_KEY");

				FillModels(result);

                _currentMoney = CurrentSave.Money.ToString();
				_currentXpPoints = CurrentSave.XpPoints.ToString();

				_currentXpLevel = CurrentSave.XpLevel.ToString();

                // FillModels already defaults a missing language to English, so this check only
                // catches a language stored as an empty string.
                if (string.IsNullOrEmpty(CurrentSave.CurrentLanguage))
				{
					CurrentSave.CurrentLanguage = Application.systemLanguage == SystemLanguage.Russian
						? "Russian"
						: "English";
				}
			}
			else
			{
				CreateEmptySave();
				// Writing the new save now means the next launch takes the decrypt branch above.
				SaveCurrentProgress();
			}
		}

		private void FillModels(string saveData)
		{
			var json = new JSONObject(saveData);

			// Missing fields fall back to the defaults given here, and missing Cars or Races
			// become empty lists rather than null.
			this.CurrentSave = new PlayerSaveData();
			CurrentSave.Money = MyJsonHelper.GetIntField(json, "Money", 0);
			CurrentSave.XpPoints = MyJsonHelper.GetIntField(json, "XpPoints", 0);
			CurrentSave.XpLevel = MyJsonHelper.GetIntField(json, "XpLevel", 0);
			this.CurrentSave.Cars = MyJsonHelper.GetListStringField(json, "Cars");
			this.CurrentSave.CurrentCar = MyJsonHelper.GetStringField(json, "CurrentCar", "ModelSnake");
			this.CurrentSave.Races = MyJsonHelper.GetListStringField(json, "Races");

			this.CurrentSave.PlayerName = MyJsonHelper.GetStringField(json, "PlayerName", "defaultPlayer");
			this.CurrentSave.CurrentLanguage = MyJsonHelper.GetStringField(json, "CurrentLanguage", "English");
			this.CurrentSave.DisableMusic = MyJsonHelper.GetBoolField(json, "DisableMusic", false);
			this.CurrentSave.DisableSound = MyJsonHelper.GetBoolField(json, "DisableSound", false);

			_currentMoney = CurrentSave.Money.ToString();
			_currentXpPoints = CurrentSave.XpPoints.ToString();
			_currentXpLevel = CurrentSave.XpLevel.ToString();
		}

		private void CreateEmptySave()
		{
			CurrentSave = new PlayerSaveData
			{
			   Money = 0,
			   XpPoints = 0,
               XpLevel = 1,
            };
			_currentMoney = "0";
            _currentXpPoints = "0";
            _currentXpLevel = "1";

            CurrentSave.Cars = new List<string>
			{
				"ModelSnake"
			};
			CurrentSave.CurrentCar = "ModelSnake";
			CurrentSave.Races = new List<string>
			{
				"Park"
			};

			// Range with int bounds excludes the upper bound, so the suffix runs from 0 to 9999.
			CurrentSave.PlayerName = "Player_" + UnityEngine.Random.Range(0, 10000);
			CurrentSave.CurrentLanguage = Application.systemLanguage == SystemLanguage.Russian
						? "Russian"
						: "English";
			CurrentSave.DisableMusic = false;
			CurrentSave.DisableSound = false;
		}

		public void SaveCurrentProgress()
		{
			// The string fields hold the current values. Copying them in here is what carries
			// changes made since the last save into the stored JSON.
			CurrentSave.Money = int.Parse(_currentMoney);
			CurrentSave.XpPoints = int.Parse(_currentXpPoints);
			CurrentSave.XpLevel = int.Parse(_currentXpLevel);

			string json = this.CurrentSave.ToJsonObject().ToString();
			string result = AES.Encrypt(json, "SAVE_ENCRYPTION_KEY");

			PlayerPrefs.SetString("PlayerSaveData", result);
		}

		public void AddMoney(int moneyToAdd)
		{
			// Any amount is accepted here, with no floor on the balance; RemoveMoney is the path
			// that checks the balance first.
			int money = int.Parse(_currentMoney);
			money += moneyToAdd;
			_currentMoney = money.ToString();

			SaveCurrentProgress();

			if (OnMoneyChanged != null)
			{
				OnMoneyChanged.Invoke();
			}
		}

		public bool RemoveMoney(int moneyToRemove)
		{
			int money = int.Parse(_currentMoney);
			money -= moneyToRemove;
			// With a balance of 300, removing 500 gives -200, so this returns false and leaves the
			// balance, the save and the event untouched. A result of exactly 0 is allowed.
			if (money < 0)
			{
				return false;
			}
			
			_currentMoney = money.ToString();

			SaveCurrentProgress();

			if (OnMoneyChanged != null)
			{
				OnMoneyChanged.Invoke();
			}

			return true;
		}

		public int GetRealMoney()
		{
			return int.Parse(_currentMoney);
		}

		public void AddXpPoints(int pointsToAdd)
		{
			var points = int.Parse(_currentXpPoints);
			points += pointsToAdd;
			_currentXpPoints = points.ToString();

			// The level is recomputed from the total points rather than stepped up, so one large
			// gain can jump several levels.
			_currentXpLevel = GetCurrentXpLevel().ToString();

			SaveCurrentProgress();
		}

		/// <summary>
		/// The checks run from the top level down, so the first threshold met is the highest level
		/// reached.
		/// </summary>
		public int GetCurrentXpLevel()
		{
			var points = int.Parse(_currentXpPoints);
			if (points >= _xpLevelData[8])
			{
				return 8;
			}
			if (points >= _xpLevelData[7])
			{
				return 7;
			}
			if (points >= _xpLevelData[6])
			{
				return 6;
			}
			if (points >= _xpLevelData[5])
			{
				return 5;
			}
			if (points >= _xpLevelData[4])
			{
				return 4;
			}
			if (points >= _xpLevelData[3])
			{
				return 3;
			}
			if (points >= _xpLevelData[2])
			{
				return 2;
			}
			return 1;
		}

		public float GetXpNextLevelProgress()
		{
			var points = int.Parse(_currentXpPoints);
			int currentXpLevel = GetCurrentXpLevel();

			// Level 8 has no next entry, so at the top the progress is 0. For example, 2000 points
			// at level 3 gives (2000 - 1500) / (3000 - 1500) = 0.33.
			if (_xpLevelData.ContainsKey(currentXpLevel + 1))
			{
				float currentXpLevelPoints = _xpLevelData[currentXpLevel];
				float nextXpLevelPoints = _xpLevelData[currentXpLevel + 1];
				float entirePoints = points - currentXpLevelPoints;
				return entirePoints / (nextXpLevelPoints - currentXpLevelPoints);
			}

			return 0;
		}

		public bool RemoveXpPoints(int pointsToRemove)
		{
			var points = int.Parse(_currentXpPoints);
            points -= pointsToRemove;
			// The total stops at zero instead of failing, and this method always returns true.
			if (points < 0)
			{
				points = 0;
			}
			_currentXpPoints = points.ToString();

            SaveCurrentProgress();

			return true;
		}

		public int GetRealXpPoints()
		{
            return int.Parse(_currentXpPoints);
        }

        public void AddMoneyAndXpPoints(int money, int xpPoints)
        {
            // Amounts of zero or less are skipped rather than subtracted. One save and one
            // OnMoneyChanged call cover both changes.
            if (money > 0)
            {
                var realMoney = int.Parse(_currentMoney);
                realMoney += money;
                _currentMoney = realMoney.ToString();
            }

            if (xpPoints > 0)
            {
                var realXp = int.Parse(_currentXpPoints);
                realXp += xpPoints;
                _currentXpPoints = realXp.ToString();

                _currentXpLevel = GetCurrentXpLevel().ToString();
            }

            SaveCurrentProgress();

            if (OnMoneyChanged != null)
            {
                OnMoneyChanged.Invoke();
            }
        }
	}
}
