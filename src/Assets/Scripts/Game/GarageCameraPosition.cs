/*
 * An enumeration of two values, MainMenu (0) and GaragePanel (1), with no other members.
 */
namespace Assets.Scripts.Game
{
    public enum GarageCameraPosition
    {
        MainMenu,
        GaragePanel
    }
}
