/*
 * Holds the platform callbacks and starts language loading. Initialize stores the platform object,
 * then starts a coroutine on this singleton that waits for I10N to load the translation file. That
 * load ends by calling the platform's LoadFinish.
 */
using UnityEngine;
using System.Collections;
using I10NLibrary.Extensions;
using I10NLibrary.Utilities;
using I10NLibrary.Definations;

/// <summary>
/// 平台相关类
/// </summary>
namespace I10NLibrary
{
    /// <summary>
    /// 客户端统一管理
    /// </summary>
    public class ClientApplication : SingletonMonoBehaviourBase<ClientApplication>
    {
        /// <summary>
        /// 平台方法
        /// </summary>
        public IPlatformFunctions PlatformFunctions { get; set; }

        protected override void OnAwake()
        {
        }

        public void Initialize(IPlatformFunctions platform, bool localMode = false)
        {
            // Set before the coroutine starts, because I10N reads the server version through
            // ClientApplication.Instance.PlatformFunctions.
            PlatformFunctions = platform;
            StartCoroutine(CoInitialize());
        }

        IEnumerator CoInitialize()
        {
            yield return StartCoroutine(I10N.Instance.CoLoadLanguage(PlatformFunctions));
        }

    }
}
