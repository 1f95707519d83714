// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): Activate only records that it was called.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool Activated;

        public static PlayGamesPlatform Activate()
        {
            Activated = true;
            return new PlayGamesPlatform();
        }
    }
}
