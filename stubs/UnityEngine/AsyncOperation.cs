// Engine stand-in: a background job a coroutine can wait on.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
