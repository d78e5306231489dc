// Stand-in for Unity's UnityEngine.Renderer: enabled flag and materials; material gives this renderer its own copy.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; }
        }

        public Material material
        {
            get
            {
                if (shared == null || shared.owner != this)
                {
                    Material copy = shared != null ? new Material(shared) : new Material(Shader.Find("Standard"));
                    copy.name = (shared != null ? shared.name : "Default-Material") + " (Instance)";
                    copy.owner = this;
                    shared = copy;
                }
                return shared;
            }
            set
            {
                shared = value;
                if (value != null)
                {
                    value.owner = this;
                }
            }
        }
    }
}
