// Stand-in for UnityEngine.CanvasGroup (Unity engine): the alpha of a UI subtree.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
