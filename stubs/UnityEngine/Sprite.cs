// Stand-in for UnityEngine.Sprite (Unity engine): an image asset; only its identity and name matter here.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
