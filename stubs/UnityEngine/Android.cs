// Stand-in for the device behind the engine's Android bridge (AndroidJNI, AndroidJavaClass):
// the one plug-in the game calls, a phone-call status, answers the status the host or a test set
// with CallStatus, and calls back the method it was given on the named object. Not a device.

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static int AttachCurrentThread() { return 0; }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void CallStatic(string method, params object[] args)
        {
            if (method == "setCallBack") { Device.callbackObject = (string)args[0]; Device.callbackMethod = (string)args[1]; }
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            return method == "getCallStatus" ? (T)(object)Device.callStatus : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Device
    {
        public static int callStatus;
        internal static string callbackObject, callbackMethod;

        // The phone's call status changes: 0 is no call. The registered callback hears of it.
        public static void CallStatus(int status)
        {
            callStatus = status;
            GameObject target = callbackObject == null ? null : GameObject.Find(callbackObject);
            if (target != null) target.SendMessage(callbackMethod, status.ToString(), SendMessageOptions.DontRequireReceiver);
        }
    }
}
