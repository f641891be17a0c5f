// Stand-in for Unity's Android bridge and the device behind it: the activity logs each call and
// answers as a device with no store, no ad network and no loading screen would. Billing never
// pays: no purchase ever comes back from it.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private bool adsFree;
        private bool fullScreenShowing;

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[activity] " + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "setAdsFree") adsFree = (bool)args[0];
            if (methodName == "internalShowFullScreenSmall") fullScreenShowing = true;
            if (methodName == "internalHideFullScreenSmall") fullScreenShowing = false;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            object answer = default(T);
            if (methodName == "internalGetServerTime") answer = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (methodName == "internalIsAdsFree") answer = adsFree;
            if (methodName == "internalIsFullScreenSmallShowing") answer = fullScreenShowing;
            if (methodName == "internalGetTimeLeft") answer = -1L;
            if (methodName == "CheckNetworkAccess") answer = true;
            return (T)answer;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        // com.unity3d.player.UnityPlayer.currentActivity is the device's activity.
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
    }
}
