/*
 * Wraps one int in a class so that the value can be shared and changed by reference.
 */
namespace Assets.Scripts.Game.Tools
{
    public class LockedInt
    {
        public int Value { get; set; }
    }
}
