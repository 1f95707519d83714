// Stand-in for UnityEngine.MonoBehaviour (Unity engine): base of the game's scripts; runs coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return CoroutineRunner.Start(this, routine);
        }
    }
}
