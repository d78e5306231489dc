// Stand-in for Unity's UnityEngine.MeshRenderer: a Renderer, not drawn.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
