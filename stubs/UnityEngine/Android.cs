// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject): it records an Intent's
// action, type, extras and flags, and startActivity prints them on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private static readonly Dictionary<string, object> constants = new Dictionary<string, object>
        {
            { "ACTION_SEND", "android.intent.action.SEND" },
            { "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "EXTRA_TITLE", "android.intent.extra.TITLE" },
            { "EXTRA_TEXT", "android.intent.extra.TEXT" },
            { "EXTRA_STREAM", "android.intent.extra.STREAM" },
            { "FLAG_GRANT_READ_URI_PERMISSION", 1 }
        };

        private readonly string className;
        private readonly object[] args;
        private string action;
        private string type;
        private int flags;
        private readonly List<KeyValuePair<string, object>> extras = new List<KeyValuePair<string, object>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            return (T)constants[fieldName];
        }

        /// <summary>
        /// Every static call is handled as that one: the method name is ignored, and the URI holds
        /// the file's full path, while the real FileProvider maps it through its configured paths.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] callArgs)
        {
            // FileProvider.getUriForFile(activity, authority, file)
            return (T)(object)new AndroidJavaObject("android.net.Uri", "content://" + callArgs[1] + "/" + ((AndroidJavaObject)callArgs[2]).args[0]);
        }

        public T Call<T>(string methodName, params object[] callArgs)
        {
            switch (methodName)
            {
                case "setAction":
                    action = (string)callArgs[0];
                    break;
                case "setType":
                    type = (string)callArgs[0];
                    break;
                case "putExtra":
                    extras.Add(new KeyValuePair<string, object>((string)callArgs[0], callArgs[1]));
                    break;
                case "addFlags":
                    flags |= (int)callArgs[0];
                    break;
                case "getPackageName":
                    // A fixed name, not the running app's own package.
                    return (T)(object)"com.unity3d.player";
                case "exists":
                    return (T)(object)File.Exists((string)args[0]);
            }
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] callArgs)
        {
            if (methodName == "startActivity")
            {
                Console.WriteLine("[stub] startActivity " + callArgs[0]);
            }
        }

        public override string ToString()
        {
            if (className == "android.content.Intent")
            {
                var shown = extras.Select(e => e.Key + "=" + e.Value.ToString().Replace("\n", "\\n"));
                return action + " " + type + " {" + string.Join(", ", shown) + "}" + (flags != 0 ? " flags=" + flags : "");
            }
            return args.Length > 0 ? args[0].ToString() : className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
