/*
 * Describes one race. CreateNewGame loads its SceneName.
 */
namespace Assets.Scripts.Game.Levels {
    public class RaceData {
        public string RaceName;
        public string SceneName;
        public string PictureName;
        public int LevelXpRequirement;
        public int Price;
        public int EarlyAccessPrice;
    }
}
