// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject). There is no Java
// here: each call, and through it the GameFeat ad SDK, is only reported.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        readonly string className;

        AndroidJavaObject(string className, bool report) { this.className = className; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Engine.Report("java: new " + className + "(" + List(args) + ")");
        }

        protected static string List(object[] args) { return string.Join(", ", args.Select(a => a is bool b ? (b ? "true" : "false") : a?.ToString())); }

        public override string ToString() { return className; }

        public void Call(string methodName, params object[] args) { Engine.Report("java: " + className + "." + methodName + "(" + List(args) + ")"); }

        public T GetStatic<T>(string fieldName)
        {
            Engine.Report("java: " + className + "." + fieldName);
            // GetStatic reads no Java field: it gives a new object named after the class and
            // field, so a T other than AndroidJavaObject or one of its bases throws
            // InvalidCastException, where Unity returns the field's value.
            return (T)(object)new AndroidJavaObject(className + "." + fieldName, false);
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

        public void Dispose() { Engine.Report("java: release " + className); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
