// Stand-in for Unity's UnityEngine.Projector: keeps its material and size, projects nothing.
namespace UnityEngine
{
    public sealed class Projector : Behaviour
    {
        public Material material { get; set; }

        public float orthographicSize { get; set; } = 10f;
    }
}
