using System;
using UnityEngine;

namespace I10NLibrary.Extensions
{
    /// <summary>
    /// please Add  SingletonMonobibehaviour 
    /// </summary>
    /// <typeparam name="TMonoBehaviour"></typeparam>
    public abstract class SingletonMonoBehaviourBase<TMonoBehaviour> : ExtendedMonoBehaviour where TMonoBehaviour : ExtendedMonoBehaviour
    {
        /// <summary>
        /// Static per closed generic type, so each singleton type has its own flag.
        /// </summary>
        private static bool _hasInit;

        protected abstract void OnAwake();

        /// <summary>
        /// 单例对象
        /// </summary>
        public static TMonoBehaviour Instance
        {
            get { return SingletonCreator.Instance; }
        }

        /// <summary>
        /// Awake方法
        /// </summary>
        public void Awake()
        {
            // A second Awake for the same type, for example from a copy placed in a scene, throws
            // instead of silently creating a duplicate.
            if (_hasInit)
            {
                throw new Exception("A SingletonMonoBehaviourBase is being initialized again.");
            }
            _hasInit = true;
            OnAwake();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        protected SingletonMonoBehaviourBase()
        {

        }

        private static class SingletonCreator
        {
            private static Transform _singletonParent;

            // Explicit static constructor to tell C# compiler not to mark type as beforefieldinit
            static SingletonCreator() { }

            private static TMonoBehaviour CreateInstance()
            {
                if (_singletonParent == null)
                {
                    // Requires a GameObject at Scripts/Singletons in the scene; if it is missing,
                    // .transform throws and the Instance type initializer fails for good.
                    var scriptsGameObject = GameObject.Find("Scripts/Singletons");
                    _singletonParent = scriptsGameObject.transform;
                }

                try
                {
                    // Create a new GameObject and attach the MonoBehaviour containing the singleton to it.
                    var gameObj = new GameObject(typeof(TMonoBehaviour).ToString());
                    var instance = gameObj.AddComponent<TMonoBehaviour>();

                    gameObj.transform.parent = _singletonParent;

                    // Keeps the singleton alive across scene loads.
                    DontDestroyOnLoad(instance);
                    return instance;
                }
                catch (Exception)
                {
                    throw;
                }
            }

            /// <summary>
            /// Created on first access and must be first touched from the main thread, because it
            /// builds GameObjects.
            /// </summary>
            internal static readonly TMonoBehaviour Instance = CreateInstance();
        }
    }
}
