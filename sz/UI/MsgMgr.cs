using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace sz.UI
{
    /// <summary>
    /// The texts shown to the user. A message folder holds one file per language, named
    /// "&lt;languageKey&gt;.txt", with one "key TAB text" line per message ("\n" in a text is a line
    /// break). A key that the current language lacks is taken from English, else the key is shown.
    /// </summary>
    public static class MsgMgr
    {
        public const string DefaultLanguageKey = "en";

        private static string msgDirectory;
        private static MsgLanguage[] availableLanguages = new MsgLanguage[0];
        private static MsgLanguage currLanguage;
        private static Dictionary<string, string> currMsgs = new Dictionary<string, string>();
        private static Dictionary<string, string> defaultMsgs = new Dictionary<string, string>();

        /// <summary>Folder of the message files; setting it finds the languages and loads English.</summary>
        public static string MsgDirectory
        {
            get { return msgDirectory; }
            set
            {
                msgDirectory = value;
                availableLanguages = Directory.Exists(value)
                    ? Directory.GetFiles(value, "*.txt").Select(f => new MsgLanguage(Path.GetFileNameWithoutExtension(f)))
                        .OrderBy(l => l.languageKey).ToArray()
                    : new MsgLanguage[0];
                defaultMsgs = ReadMsgFile(DefaultLanguageKey);
                currMsgLanguage = currLanguage;
            }
        }

        public static MsgLanguage[] AvailableLanguages { get { return availableLanguages; } }

        /// <summary>The language in use, one of AvailableLanguages; an unknown one falls back to English.</summary>
        public static MsgLanguage currMsgLanguage
        {
            get { return currLanguage; }
            set
            {
                string key = value == null ? DefaultLanguageKey : value.languageKey;
                currLanguage = availableLanguages.FirstOrDefault(l => l.languageKey == key)
                    ?? availableLanguages.FirstOrDefault(l => l.languageKey == DefaultLanguageKey)
                    ?? new MsgLanguage(key);
                currMsgs = ReadMsgFile(currLanguage.languageKey);
            }
        }

        /// <summary>Key of the language in use, e.g. "en".</summary>
        public static string currLang
        {
            get { return currLanguage == null ? DefaultLanguageKey : currLanguage.languageKey; }
        }

        public static string getMsg(string pKey, params object[] pArgs)
        {
            string text;
            if (pKey == null)
            {
                return "";
            }
            if (!currMsgs.TryGetValue(pKey, out text) && !defaultMsgs.TryGetValue(pKey, out text))
            {
                return pKey;
            }
            return pArgs == null || pArgs.Length == 0 ? text : string.Format(text, pArgs);
        }

        /// <summary>True when the text has the shape of a message key: three digits and a name.</summary>
        public static bool IsMsgKey(string pText)
        {
            return pText != null && pText.Length > 3 && char.IsDigit(pText[0]) && char.IsDigit(pText[1])
                && char.IsDigit(pText[2]) && !pText.Contains(" ");
        }

        private static Dictionary<string, string> ReadMsgFile(string pLanguageKey)
        {
            var msgs = new Dictionary<string, string>();
            string file = msgDirectory == null ? null : Path.Combine(msgDirectory, pLanguageKey + ".txt");
            if (file == null || !File.Exists(file))
            {
                return msgs;
            }
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0 && !line.StartsWith("#"))
                {
                    msgs[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", Environment.NewLine);
                }
            }
            return msgs;
        }
    }

    /// <summary>A language that messages are available in.</summary>
    public class MsgLanguage
    {
        public readonly string languageKey;

        public MsgLanguage(string pLanguageKey)
        {
            languageKey = string.IsNullOrEmpty(pLanguageKey) ? MsgMgr.DefaultLanguageKey : pLanguageKey;
        }

        /// <summary>Name of the language in itself, e.g. "Deutsch" (a combo box's DisplayMember).</summary>
        public string languageDisplayName
        {
            get { return ToString(); }
        }

        public override string ToString()
        {
            try
            {
                return CultureInfo.GetCultureInfo(languageKey).NativeName;
            }
            catch (CultureNotFoundException)
            {
                return languageKey;
            }
        }
    }

    /// <summary>
    /// The application's language choice: read from the settings at creation, switched and saved
    /// through AppLanguage.
    /// </summary>
    public abstract class AppMsgMgrBase
    {
        protected MsgLanguage _appLanguage;

        protected AppMsgMgrBase()
        {
            readFromProperties();
            MsgMgr.currMsgLanguage = _appLanguage;
        }

        protected virtual void readFromProperties() { }

        protected virtual void saveToProperties() { }

        public MsgLanguage AppLanguage
        {
            get { return MsgMgr.currMsgLanguage; }
            set
            {
                MsgMgr.currMsgLanguage = value;
                _appLanguage = MsgMgr.currMsgLanguage;
                saveToProperties();
            }
        }
    }
}
