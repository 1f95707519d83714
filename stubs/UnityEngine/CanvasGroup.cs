// Stand-in for UnityEngine.CanvasGroup (Unity engine): alpha and input blocking for a UI subtree.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
