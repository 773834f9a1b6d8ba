/*
 * Runs the real GamePlay scene for tests. Launch makes a unique temp persistent folder and clears
 * the environment switches, and Restart then resets the player, restores statics, runs the
 * optional setup and loads the scene for one frame. ResetStatics snapshots every non-const static
 * field of the game and player assemblies on its first call, and later restores those values.
 * Parallel test runs are turned off because statics and environment variables are shared by the
 * whole process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: loads the real GamePlay scene through the start in a fresh persistent folder, after
/// putting back the statics that a real restart would clear, and finds the scene's objects.
/// </summary>
public static class TestGame
{
    /// <summary>
    /// Filled once, on the first ResetStatics call, and keyed by field, so every later reset
    /// returns to the same starting values.
    /// </summary>
    static Dictionary<FieldInfo, object> initialStatics;

    public static string Folder { get; private set; }

    /// <summary>
    /// A first launch: a new persistent folder. `before` may seed PlayerPrefs or settings.
    /// </summary>
    public static void Launch(Action before = null)
    {
        // Format N gives 32 hex digits without dashes, so each launch gets its own folder name.
        Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder);
        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", null);
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
        Restart(before);
    }

    /// <summary>
    /// The app is killed and started again on the same persistent folder.
    /// </summary>
    public static void Restart(Action before = null)
    {
        // Statics are restored before the setup runs, so values seeded by before are not wiped.
        Player.Reset();
        ResetStatics();
        if (before != null)
            before();
        SceneManager.Register("GamePlay", GamePlay_Scene.Load);
        SceneManager.LoadScene("GamePlay");
        Player.Frame();
    }

    public static T Find<T>(string name) where T : Component
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            // Passing true includes inactive objects. The first match by name in root order is
            // returned, and a missing name throws.
            foreach (T component in root.GetComponentsInChildren<T>(true))
            {
                if (component.gameObject.name == name)
                    return component;
            }
        }
        throw new Exception("no " + typeof(T).Name + " named " + name);
    }

    static void ResetStatics()
    {
        List<FieldInfo> fields = new List<FieldInfo>();
        foreach (Assembly assembly in new[] { typeof(Game_Manager).Assembly, typeof(Player).Assembly })
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition)
                    continue;
                // Running the static constructors first makes the snapshot hold initialized values
                // rather than defaults.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral)
                        fields.Add(field);
                }
            }
        }
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo field in fields)
                initialStatics[field] = field.GetValue(null);
        }
        foreach (FieldInfo field in fields)
        {
            object value = initialStatics[field];
            // Arrays count as ICollection but are left out here, so an array field is reassigned
            // from the snapshot like any other value. A null value is not a collection and is
            // restored as null.
            bool isCollection = value is ICollection && !(value is Array);
            if (field.IsInitOnly)
            {
                if (isCollection)
                    value.GetType().GetMethod("Clear").Invoke(value, null);
            }
            else
            {
                // Mutable collection fields get a fresh empty instance of the same type, which
                // needs a parameterless constructor.
                field.SetValue(null, isCollection ? Activator.CreateInstance(value.GetType()) : value);
            }
        }
    }
}
