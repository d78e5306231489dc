// Stand-in for Unity's UnityEngine.Texture2D: a 2D image asset, not drawn.
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
