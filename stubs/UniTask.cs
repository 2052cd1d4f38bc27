// Stand-in for UniTask (namespace Cysharp.Threading.Tasks), which no package registry here serves: an
// awaitable over a System.Threading.Tasks.Task.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    public readonly struct UniTask
    {
        readonly Task task;
        public UniTask(Task task) { this.task = task; }
        public static UniTask CompletedTask => new UniTask(Task.CompletedTask);
        public TaskAwaiter GetAwaiter() => (task ?? Task.CompletedTask).GetAwaiter();
    }
}
