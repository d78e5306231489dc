// Stand-in for Unity's UnityEngine.Texture: an image asset with a size, not drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public int width { get; set; }

        public int height { get; set; }
    }
}
