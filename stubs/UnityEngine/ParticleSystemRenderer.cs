// Stand-in for Unity's UnityEngine.ParticleSystemRenderer: a Renderer, not drawn.
namespace UnityEngine
{
    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
