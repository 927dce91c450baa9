/*
 * Lazily creates one instance of T for each closed generic type by invoking T's non-public
 * parameterless constructor through reflection. The nested holder class defers that call until
 * Instance is first read.
 */
using System;
using System.Reflection;

namespace I10NLibrary.Extensions
{
    public abstract class SingletonBase<T> where T : class
    {
        public static T Instance
        {
            get { return SingletonCreator.Instance; }
        }

        protected SingletonBase()
        {
        }

        private static class SingletonCreator
        {
            // Explicit static constructor to tell C# compiler not to mark type as beforefieldinit
            static SingletonCreator() { }

            private static T CreateInstance()
            {
                var type = typeof(T);

                // Get constructor info for non-public constructor.
                var ctorInfo = type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, Type.DefaultBinder, Type.EmptyTypes, null);
                // If T has only a public or parameterised constructor, the first read of Instance
                // throws. The throw happens in a static initializer, so it arrives wrapped in a
                // TypeInitializationException.
                if (ctorInfo != null)
                {
                    return ctorInfo.Invoke(null) as T;
                }
                else throw new InvalidOperationException("The generic type T must have a private parameterless constructor.");
            }

            internal static readonly T Instance = CreateInstance();
        }
    }
}
