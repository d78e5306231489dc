// Stand-in for Unity's UnityEngine.AsyncOperation: the result of a scene load, done at once here.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation()
        {
            isDone = true;
            progress = 1f;
        }

        public bool isDone { get; private set; }

        public float progress { get; private set; }

    }
}
