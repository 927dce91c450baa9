using I10NLibrary.Utilities;
using UnityEngine;

namespace I10NLibrary.Extensions
{
    /// <summary>
    /// Abstract MonoBehaviour is the base class that every custom Monobehaviour should derive from.
    /// </summary>
    [AddComponentMenu("")]
    public abstract class ExtendedMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// 语言转换
        /// </summary>
        /// <param name="original">Original.</param>
        protected static string @_(string original)
        {
            // Creates the I10N singleton on first use, so calling this before any load returns the
            // original text unchanged.
            return SingletonMonoBehaviourBase<I10N>.Instance.GetI10NString(original);
        }
    }
}
