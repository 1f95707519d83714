// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin): Activate returns the platform; nothing is signed in.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Activate()
        {
            return new PlayGamesPlatform();
        }
    }
}
