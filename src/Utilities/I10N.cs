/*
 * Loads a gettext-style .po translation file into a static hashtable and looks strings up in it.
 * CoLoadLanguage clears the table and picks a source: local mode reads the file from streaming
 * assets. Server mode compares the version cached in persistentDataPath with the platform's
 * version, downloads the file and version when they are absent or differ, then reads the cached
 * copy. ReadPo turns msgid/msgstr pairs into table entries and calls the platform's LoadFinish.
 * GetI10NString falls back to the original string.
 */
using I10NLibrary.Definations;
using I10NLibrary.Extensions;

using System;
using System.IO;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace I10NLibrary.Utilities
{
    public class I10N : SingletonMonoBehaviourBase<I10N>
    {
        private static string _currentLanguage;

        //存储从PO文件中读取的翻译
        private static readonly Hashtable TextTable = new Hashtable();

        private IPlatformFunctions PlatformFunctions;

        private I10N()
        {

        }

        //异步加载语言
        public IEnumerator CoLoadLanguage(IPlatformFunctions functions)
        {
            PlatformFunctions = functions;

            LoadLanguageType loadType = PlatformFunctions.GetLoadType();
            _currentLanguage = PlatformFunctions.GetLanguage();

            // Server mode downloads from this URL; a base of "B" and language "en" give "B/en.po".
            string fullpath = PlatformFunctions.GetZhUrl() + "/" + _currentLanguage + ".po";

            Debug.Log("fullpath : " + fullpath);

            // Until ReadPo refills the table, lookups return their keys unchanged.
            TextTable.Clear();

            if (loadType == LoadLanguageType.localType)
            {
                yield return StartCoroutine(CoLoadLocalPo(fullpath));
            }
            else {
                yield return StartCoroutine(CoLoadPo(fullpath));
            }
        }

        IEnumerator CoLoadLocalPo(string path)
        {
            WWW loader_www = new WWW(PlatformFunctions.GetZhUrlLocal() + Application.streamingAssetsPath + "/" + _currentLanguage + ".po");
            yield return loader_www;
            Debug.Log("翻译内容" + loader_www.text);
            ReadPo(loader_www.text);
        }

        IEnumerator CoLoadPo(string path)
        {
            // An empty string means no cached version, so the check below skips a second download
            // right after a first-time download.
            string local_version = "";
            string server_version = ClientApplication.Instance.PlatformFunctions.GetZhVersion();

            if (File.Exists(Application.persistentDataPath + "/zhVersion.txt"))
            {
                WWW local_v = new WWW(PlatformFunctions.GetZhUrlLocal() + Application.persistentDataPath + "/zhVersion.txt");
                yield return local_v;
                local_version = local_v.text;
                Debug.Log("Zh_CN本地存在旧的版本文件");
            }
            else
            {
                Debug.Log("Zh_CN本地不存在旧的版本文件下载的地址是" + path);
                //下载
                yield return StartCoroutine(LoadPo(path, server_version));
            }

            // A cache of "3" with server "4" deletes both cached files and downloads again; a
            // cache of "4" with server "4", or a fresh download that left this empty, goes
            // straight to reading the cache.
            if (local_version != "" && local_version != server_version)
            {
                File.Delete(Application.persistentDataPath + "/" + _currentLanguage + ".po");
                File.Delete(Application.persistentDataPath + "/zhVersion.txt");
                Debug.Log("Zh_CN本地版本不对下载地址"+path);
                yield return StartCoroutine(LoadPo(path, server_version));
            }
            else
            {
                Debug.Log(" ZH_CN没有更新 ");
            }

            // Both paths end by reading the cached copy in persistentDataPath; after a failed
            // download there is none, so this load translates nothing and the next one downloads.
            WWW loader_www = new WWW(PlatformFunctions.GetZhUrlLocal() + Application.persistentDataPath + "/" + _currentLanguage + ".po");
            yield return loader_www;
            Debug.Log("翻译内容" + loader_www.text);
            ReadPo(loader_www.text);
        }

        IEnumerator LoadPo(string path, string server_version)
        {
            WWW loader_www = new WWW(path);
            yield return loader_www;
            // A failed download writes neither file, so it is not taken for the cached copy.
            if (!string.IsNullOrEmpty(loader_www.error)) yield break;

            // FileInfo.Create overwrites any existing file, and the raw response bytes are stored
            // unchanged.
            FileInfo fileInfo_Zh = new FileInfo(Application.persistentDataPath + "/" + _currentLanguage + ".po");

            //创建文件流
            Stream strm_Zh = fileInfo_Zh.Create();

            //写入文件  
            strm_Zh.Write(loader_www.bytes, 0, loader_www.bytes.Length);

            // 清空缓冲区、关闭流  
            strm_Zh.Close();
            strm_Zh.Dispose();

            // The version is written after the .po file. If the process stops between the two
            // writes, no version file exists and the next load downloads again.
            FileInfo fileInfo_v = new FileInfo(Application.persistentDataPath + "/zhVersion.txt");
            Stream strm_v = fileInfo_v.Create();
            byte[] version = System.Text.Encoding.UTF8.GetBytes(server_version);
            strm_v.Write(version, 0, version.Length);
            strm_v.Close();
            strm_v.Dispose();
        }

        private void ReadPo(string poContent)
        {
            using (StringReader poReader = new StringReader(poContent))
            {
                string key = null, value = null;
                string line;

                bool getKey = false, getValue = false;

                while ((line = poReader.ReadLine()) != null)
                {
                    //忽略注释内容
                    if (line.StartsWith("#")) continue;

                    //这里过滤空行通常会把空内容过滤
                    //但是这里直接缺省，以免影响内容
                    //是目前PO文件应该没有换行的翻译
                    if (string.IsNullOrEmpty(line))
                    {
                        // A blank line ends an entry. The next msgid saves the same pair again,
                        // which overwrites it with an identical value.
                        if (getValue)
                        {
                            TrySaveKeyValue(key, value);
                        }
                    }

                    // The .po header entry has an empty msgid, so TrySaveKeyValue drops it.
                    if (line.StartsWith("msgid \""))
                    {
                        //准备读取一组内容，但是这是出现了msgid说明不是原文内容是有效的，剔除
                        TrySaveKeyValue(key, value);

                        getKey = true;
                        getValue = false;
                        // The new entry has no msgstr until its own line is read.
                        value = null;
                        // Strips the prefix and closing quote: for msgid "Hi" (length 10),
                        // Substring(7, 2) gives Hi. The msgstr line below does the same with its
                        // 8-character prefix.
                        key = line.Substring(7, line.Length - 8);
                    }
                    else if (line.StartsWith("msgstr \""))
                    {
                        getKey = false;
                        getValue = true;
                        value = line.Substring(8, line.Length - 9);
                        //译文结束，此行以后，跳过空行，就解析的是下一组翻译了
                    }
                    else if (line.StartsWith("\""))
                    {
                        if (getKey)
                        {
                            // Continuation lines are joined without separators, so msgid ""
                            // followed by "Hello " and "world" yields the key Hello world.
                            key += line.Substring(1, line.Length - 2);
                        }
                        if (getValue)
                        {
                            value += line.Substring(1, line.Length - 2);
                        }
                    }
                }

                // Stores the last pair, which may have no blank line after it.
                if (getValue) TrySaveKeyValue(key, value);
                Debug.LogWarning(string.Format("[DEBUG] Read {0} strings.", TextTable.Count));
            }

            // Runs even when the text was empty and no strings were read.
            PlatformFunctions.LoadFinish();
        }


        /// <summary>
        /// Skips an empty key and a msgid that has no msgstr. Only \n and \" are unescaped, so
        /// other escape sequences stay as typed. For a repeated msgid, the last value wins.
        /// </summary>
        private static void TrySaveKeyValue(string key, string value)
        {
            if (string.IsNullOrEmpty(key) || value == null) return;
            key = key.Replace("\\n", "\n");
            key = key.Replace("\\\"", "\"");
            value = value.Replace("\\n", "\n");
            value = value.Replace("\\\"", "\"");
            TextTable[key] = value;
        }

        /// <summary>
        /// 得到翻译
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetI10NString(string key)
        {
            if (key == null || TextTable == null) return key;
            if (!TextTable.ContainsKey(key)) return key;
            string value = (string)TextTable[key];
            // An empty msgstr marks an untranslated entry. For the table {"Hi": ""}, looking up Hi
            // returns Hi.
            if (value.Length > 0) key = value;
            return key;
        }

        protected override void OnAwake()
        {
        }
    }
}
