// Stand-in for the Unity engine. Unity can't run outside its editor and player, so this holds only
// the UnityEngine members that the library calls, doing their work in a plain .NET process.

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Keeps the object across scene loads; the stand-in has no scene loads, so there is nothing to do.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    /// <summary>
    /// A part attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// A GameObject's place in the hierarchy.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent { get; set; }
    }

    /// <summary>
    /// A started coroutine; the stand-in has always run it to its end.
    /// </summary>
    public sealed class Coroutine
    {
        internal Coroutine()
        {
        }
    }

    /// <summary>
    /// A script attached to a GameObject.
    /// </summary>
    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine to its end at once, so whatever yields the returned Coroutine or a WWW
        /// finds it finished and the order of the code is kept.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
            return new Coroutine();
        }
    }

    /// <summary>
    /// An object of the scene, with a name and a Transform.
    /// </summary>
    public class GameObject : Object
    {
        private static readonly List<GameObject> Scene = new List<GameObject>();

        private readonly string _name;

        public GameObject(string name)
        {
            _name = name;
            transform = new Transform { gameObject = this };
            Scene.Add(this);
        }

        public Transform transform { get; private set; }

        /// <summary>
        /// Finds an object by its name, or by a path of parents such as "Scripts/Singletons";
        /// null when there is none.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            foreach (GameObject candidate in Scene)
            {
                Transform step = candidate.transform;
                int index = names.Length - 1;
                while (index >= 0 && step != null && step.gameObject._name == names[index])
                {
                    step = step.parent;
                    index--;
                }
                if (index < 0)
                {
                    return candidate;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates T through its parameterless constructor, public or not, attaches it to this
        /// object and calls its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (awake != null)
            {
                awake.Invoke(component, null);
            }
            return component;
        }
    }

    /// <summary>
    /// Reads a url at once: file:// from disk, anything else over the network. A failed read
    /// leaves empty bytes and its message in error.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient();

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : Client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e.Message;
            }
        }

        public byte[] bytes { get; private set; }

        /// <summary>
        /// Null when the read succeeded.
        /// </summary>
        public string error { get; private set; }

        /// <summary>
        /// The bytes read as UTF-8.
        /// </summary>
        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }

    /// <summary>
    /// Log output, to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The game's folders, under the current directory.
    /// </summary>
    public static class Application
    {
        public static string streamingAssetsPath
        {
            get { return Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets"); }
        }

        /// <summary>
        /// Created when missing, as the engine does.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "PersistentData")).FullName; }
        }
    }

    /// <summary>
    /// Places a script in the editor's Component menu; the stand-in has no editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
