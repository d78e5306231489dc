// Stand-in for Unity's UnityEngine.Texture: an image asset, not drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
