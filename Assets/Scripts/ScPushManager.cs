/*
 * Registers itself as the global instance at start, subscribes to the push-id result, requests the
 * device push ID, and stores it on the loading manager when the request succeeds.
 */
using UnityEngine;
using SA.Common.Pattern;

public class ScPushManager : MonoBehaviour
{
    public static ScPushManager gPushManager = null;

    void Start()
    {
        gPushManager = this;
        UM_NotificationController.OnPushIdLoadResult += OnPushIdLoaded;
        Singleton<UM_NotificationController>.Instance.RetrieveDevicePushId();
    }

    private void OnPushIdLoaded(UM_PushRegistrationResult res)
    {
        if (res.IsSucceeded)
        {
            ScLoading.guLoading.strResistrationID = res.deviceId;
        }
    }
}
