// Stand-in for Unity's UnityEngine.Sprite: a UI image asset, known by its name.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }
    }
}
