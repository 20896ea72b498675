// Stand-in for the Taptic haptics plugin (no device here): the game calls none of it, so only the namespace is here.
namespace TapticPlugin
{
    public static class TapticManager
    {
    }
}
