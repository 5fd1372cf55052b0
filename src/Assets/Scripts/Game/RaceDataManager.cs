/*
 * Builds the fixed list of races the game offers, each with its scene, icon, price, level
 * requirement and early-access price.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Levels;

namespace Assets.Scripts.Game
{
	public class RaceDataManager
	{
		public List<RaceData> RaceData;
		
		public void Initialize()
		{
			// Calling Initialize again replaces the list instead of appending duplicates.
			RaceData = new List<RaceData>();

			AddRace("Parking", "RaceSceneParking", "ParkingIcon", 0, 1, 0);
			AddRace("Airport", "RaceSceneAirport", "AirportIcon", 5000, 2, 8000);
			AddRace("CityRoof", "RaceSceneCityRoof", "CityRoofIcon", 8000, 3,12000);
			AddRace("SkyArena", "RaceScenePlatform", "PlatformIcon", 10000, 4,15000);
		}

		/// <summary>
		/// Arguments are positional: for Airport, price 5000, level requirement 2 and early-access
		/// price 8000.
		/// </summary>
		private void AddRace(string raceName, string sceneName, string iconName, int price, int levelReq, int earlyAccPrice)
		{
			this.RaceData.Add(new RaceData()
			                          {
										  RaceName = raceName,
				                          SceneName = sceneName,
				                          PictureName = iconName,
										  EarlyAccessPrice = earlyAccPrice,
                                          LevelXpRequirement = levelReq,
				                          Price = price
			                          });
		}
	}
}
