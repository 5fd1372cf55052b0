/*
 * Holds the GameManager passed to Initialize; GameManager stays null until that call.
 */
namespace Assets.Scripts.Game
{
    public class ReferencesManager
    {
        public GameManager GameManager { get; private set; }

        public void Initialize(GameManager gameManager)
        {
            GameManager = gameManager;
        }
    }
}
