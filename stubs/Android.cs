// Stand-in for Unity's Android Java bridge (AndroidJavaClass/AndroidJavaObject): a device stand-in that knows the share intent and prints the share it is asked to start.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Static fields of the Java classes the game reads (values as Android documents them).
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            { "android.content.Intent.ACTION_SEND", "android.intent.action.SEND" },
            { "android.content.Intent.EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "android.content.Intent.EXTRA_TEXT", "android.intent.extra.TEXT" },
            { "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("android.app.Activity") },
        };

        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Call<AndroidJavaObject>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.content.Intent.setAction":
                case "android.content.Intent.setType":
                    fields[methodName] = args[0];
                    return (T)(object)this;
                case "android.content.Intent.putExtra":
                    fields[(string)args[0]] = args[1];
                    return (T)(object)this;
                // Here startActivity only prints the wrapped intent's subject and text, where
                // Android would open the chooser so the user can pick an app.
                case "android.app.Activity.startActivity":
                    var chooser = (AndroidJavaObject)args[0];
                    var intent = (AndroidJavaObject)chooser.fields["android.intent.extra.INTENT"];
                    Console.WriteLine("share: " + intent.fields["android.intent.extra.SUBJECT"] + " | " + intent.fields["android.intent.extra.TEXT"]);
                    return default(T);
            }
            // Any other class and method pair throws NotSupportedException in this stub, unlike
            // Unity, which invokes the Java method through JNI.
            throw new NotSupportedException("AndroidJavaObject stand-in: " + className + "." + methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className + "." + methodName != "android.content.Intent.createChooser")
                throw new NotSupportedException("AndroidJavaObject stand-in: " + className + "." + methodName);
            var chooser = new AndroidJavaObject("android.content.Intent");
            chooser.fields["setAction"] = "android.intent.action.CHOOSER";
            chooser.fields["android.intent.extra.INTENT"] = args[0];
            chooser.fields["android.intent.extra.TITLE"] = args[1];
            return (T)(object)chooser;
        }

        public T GetStatic<T>(string fieldName) { return (T)statics[className + "." + fieldName]; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
