// Stand-in for Android's Bundle, the saved state handed to an activity: the game keeps none.
namespace Android.OS
{
    public class Bundle
    {
    }
}
