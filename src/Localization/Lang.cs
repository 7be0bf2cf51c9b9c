/*
 * Holds the current language's key-to-text table, loaded lazily on the first read of T. DetectLang
 * runs first and only fills Storage.LangIndex when it is still 0. LoadLang then reads the
 * Resources text file named by that language's SysName, with one "key=value" pair per line.
 * Lookups go straight to the Dictionary indexer, so a missing key throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
    public class Lang
    {
        private static Dictionary<string, string> _t;

        /// <summary>
        /// Loads on first access only; calling LoadLang again replaces the table.
        /// </summary>
        public static Dictionary<string, string> T
        {
            get
            {
                if (_t == null)
                {
                    DetectLang();
                    LoadLang();
                }

                return _t;
            }
        }

        public static void LoadLang()
        {
            _t = new Dictionary<string, string>();

            var sysName = GameDatabase.GetLanguages()[GameManager.Instance.Storage.LangIndex].SysName;
            var file = Resources.Load("Locales/" + sysName) as TextAsset;

            // Without a file, the table stays empty.
            if (file == null) return;

            // "\n"[0] is the newline char. Lines are split on it, so a trailing '\r' on a line is
            // removed later by Trim.
            var content = file.text.Split("\n"[0]);

            foreach (var strLine in content)
            {
                // Only the first two parts are used: "a=b=c" stores "b" under "a". Lines without
                // '=' are skipped.
                var npair = strLine.Split("="[0]);

                if (npair.Length > 1)
                {
                    // A '|' in a value becomes a line break. Add throws if a key appears twice.
                    _t.Add(npair[0].Trim(), npair[1].Trim().Replace("|", "\n"));
                }
            }
        }
        
        public static void DetectLang()
        {
            // Zero means no language chosen yet; a saved choice is never overridden.
            if (GameManager.Instance.Storage.LangIndex != 0) return;
            
            var list = GameDatabase.GetLanguages();
            foreach (var lang in list)
            {
                // Compares against the SystemLanguage enum name, such as "English".
                if (lang.Value.SysName == Application.systemLanguage.ToString())
                {
                    GameManager.Instance.Storage.LangIndex = lang.Key;
                    return;
                }
            }

            // Index 1 is the fallback when no entry matches the system language.
            GameManager.Instance.Storage.LangIndex = 1;
        }
    }
}
