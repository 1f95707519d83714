// Stand-in for UnityEngine.UI.Selectable (Unity UI): base of interactive controls.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
}
