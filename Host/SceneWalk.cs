using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // Finds the objects and components of the active scene that a command names.
    public static class SceneWalk
    {
        // Every component of the active scene, inactive objects too, depth first from the roots.
        static List<Component> AllComponents()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                all.AddRange(root.GetComponentsInChildren<Component>(true));
            }
            return all;
        }

        // The components of the object of that name (an active one first),
        // else the first component of that type name (on an active object first).
        public static List<Component> Find(string name, out GameObject found)
        {
            List<Component> all = AllComponents();
            for (int pass = 0; pass < 4; pass++)
            {
                foreach (Component component in all)
                {
                    GameObject go = component.gameObject;
                    bool named = pass < 2 ? go.name == name : component.GetType().Name == name;
                    if (named && (pass % 2 == 1 || go.activeInHierarchy))
                    {
                        found = go;
                        return pass < 2 ? all.FindAll(c => c.gameObject == go) : new List<Component> { component };
                    }
                }
            }
            throw new Commands.CommandError("no object or component named " + name);
        }

        // The first component of type T that the name reaches.
        public static T FindOne<T>(string name) where T : Component
        {
            GameObject go;
            foreach (Component component in Find(name, out go))
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            throw new Commands.CommandError(PathOf(go.transform) + " has no " + typeof(T).Name);
        }

        // The object names from the root down, joined by '/'.
        public static string PathOf(Transform transform)
        {
            string path = transform.name;
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }
            return path;
        }
    }
}
