// Stand-in for UnityEngine.WaitForSeconds (Unity engine): a coroutine yield that waits some game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
