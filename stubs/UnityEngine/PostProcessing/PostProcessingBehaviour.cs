// Stand-in for the post-processing package's UnityEngine.PostProcessing.PostProcessingBehaviour: on/off only.
namespace UnityEngine.PostProcessing
{
    public sealed class PostProcessingBehaviour : MonoBehaviour
    {
    }
}
