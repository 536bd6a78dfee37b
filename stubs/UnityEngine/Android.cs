// Stand-in for the Android device calls (AndroidJavaClass, AndroidJavaObject). There is no device:
// every call is recorded in Calls and printed to the log, and answers with a new stand-in object
// (or, for a static string field, the field's full name).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call asked of the device, in order, as "class.method(args)".</summary>
        public static readonly List<string> Calls = new List<string>();

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        protected static void Record(string line)
        {
            Calls.Add(line);
            Runtime.Log("android " + line);
        }

        public void Call(string methodName, params object[] args) { Call<AndroidJavaObject>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : "" + a)) + ")");
            return (T)(object)new AndroidJavaObject(className);
        }

        public T GetStatic<T>(string fieldName)
        {
            Record(className + "." + fieldName);
            return typeof(T) == typeof(string) ? (T)(object)(className + "." + fieldName) : (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
