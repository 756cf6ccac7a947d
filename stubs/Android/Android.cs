// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): a plain
// engine that lets the game's scripts run on Mono. There is no Java side: each native call prints one
// line `Android: <class>.<method>(<args>)`. The store's purchase activity answers the way the Java side
// does when nothing is paid (PurhcaseFailed); only a test can make it answer paid (NextPurchaseToken).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;
        public AndroidJavaObject(string className) { m_ClassName = className; }
        public void CallStatic(string methodName, params object[] args) { Native(methodName, args); }

        // An object field reads as a new object named after the field.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return (T)(object)new AndroidJavaObject(fieldName);
            return default(T);
        }

        public void Dispose() { }

        protected virtual void Native(string methodName, object[] args)
        {
            Console.Out.WriteLine("Android: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args.Select(Format)) + ")");
        }

        static string Format(object arg)
        {
            if (arg == null)
                return "null";
            if (arg is bool)
                return (bool)arg ? "true" : "false";
            return Convert.ToString(arg, CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        const string BuyActivity = "com.bazaar.purchase.BuyActivity";

        // Test hook: when set, the next purchase succeeds with this token (then it is cleared).
        public static string NextPurchaseToken;
        public AndroidJavaClass(string className) : base(className) { }

        protected override void Native(string methodName, object[] args)
        {
            base.Native(methodName, args);
            if (m_ClassName == BuyActivity && methodName == "OpenActivityForPurchase" && args.Length >= 5
                && args[4] is bool && !(bool)args[4])
            {
                string sku = Convert.ToString(args[0], CultureInfo.InvariantCulture);
                string token = NextPurchaseToken;
                NextPurchaseToken = null;
                GameObject bridge = FindBridge();
                if ((object)bridge == null)
                    Debug.LogWarning("Android: no AndroidBridge in the scene to answer the purchase of " + sku);
                else if (token == null)
                    Engine.SendMessage(bridge, "PurhcaseFailed", sku + ",");
                else
                    Engine.SendMessage(bridge, "PurhcaseSucceed", sku + "," + token);
            }
        }

        // The scene object holding the game's AndroidBridge script, found by type name.
        static GameObject FindBridge()
        {
            foreach (GameObject go in Engine.Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c.GetType().Name == "AndroidBridge" && !c.m_Destroyed)
                        return go;
                }
            }
            return null;
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }
}
