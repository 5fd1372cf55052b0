/*
 * Holds one player's saved progress and settings as public fields and converts them to and from a
 * JSONObject. The JSONObject constructor reads each field through MyJsonHelper with a fallback
 * argument, and ToJsonObject writes the same keys back, so a save written by ToJsonObject can be
 * read by that constructor. The key strings in both methods must stay identical for a round trip
 * to keep its values.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game.Tools;

namespace Assets.Scripts.Game.Progress {

    [Serializable]
    public class PlayerSaveData
    {
        public string PlayerName;
        public int Money;
        public int XpPoints;
        public int XpLevel;
        public List<string> Cars;
        public List<string> Races;

        public string CurrentCar;
        public string CurrentLanguage;

		public bool DisableSound;
		public bool DisableMusic;

		/// <summary>
		/// The parameterless constructor leaves every field at its language default, so the lists
		/// and strings are null until the caller fills them.
		/// </summary>
		public PlayerSaveData()
		{
		
		}

		public PlayerSaveData(JSONObject json)
		{
			this.PlayerName = MyJsonHelper.GetStringField(json, "PlayerName", string.Empty);
			this.Money = MyJsonHelper.GetIntField(json, "Money", 0);
			this.XpPoints = MyJsonHelper.GetIntField(json, "XpPoints", 0);
			this.XpLevel = MyJsonHelper.GetIntField(json, "XpLevel", 0);
			this.Cars = MyJsonHelper.GetListStringField(json, "Cars");
			this.Races = MyJsonHelper.GetListStringField(json, "Races");
			this.CurrentCar = MyJsonHelper.GetStringField(json, "CurrentCar", string.Empty);
			// Language falls back to English, unlike the other strings, which fall back to an
			// empty string.
			this.CurrentLanguage = MyJsonHelper.GetStringField(json, "CurrentLanguage", "English");
			this.DisableSound = MyJsonHelper.GetBoolField(json, "DisableSound", false);
			this.DisableMusic = MyJsonHelper.GetBoolField(json, "DisableMusic", false);
		}

		public JSONObject ToJsonObject()
		{
			var json = new JSONObject();

			json.AddField("PlayerName", this.PlayerName);
			json.AddField("Money", this.Money);
			json.AddField("XpPoints", this.XpPoints);
			json.AddField("XpLevel", this.XpLevel);
			MyJsonHelper.AddListString(json, this.Cars, "Cars");
			MyJsonHelper.AddListString(json, this.Races, "Races");
			json.AddField("CurrentCar", this.CurrentCar);
			json.AddField("CurrentLanguage", this.CurrentLanguage);
			json.AddField("DisableSound", this.DisableSound);
			json.AddField("DisableMusic", this.DisableMusic);

			return json;
		}
	}
}
