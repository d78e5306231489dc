// Stand-in for Unity's UnityEngine.SkinnedMeshRenderer: a Renderer, not drawn.
namespace UnityEngine
{
    public sealed class SkinnedMeshRenderer : Renderer
    {
    }
}
