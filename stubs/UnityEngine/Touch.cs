// Stand-in for Unity's UnityEngine.Touch: one finger on the screen, as the host sets it.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }
    }
}
