// Stand-in for Unity's Scene: the active scene's name and its root objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public GameObject[] GetRootGameObjects() { return Player.Roots().ToArray(); }
    }
}
