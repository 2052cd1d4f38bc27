// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): not Unity. There is one
// scene, the one the host builds; its root objects are those without a parent.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects() => PlayerLoop.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene();
    }
}
