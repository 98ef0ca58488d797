/*
 * Schedules a repeating Android local notification at startup by calling a static Java method
 * through Unity's JNI bridge. Start picks a two-minute debug schedule or one based on HoursDelay.
 * SendRepeatingNotification then converts seconds to milliseconds and packs the color before the
 * call.
 */
using UnityEngine;

public class LocalNotification : MonoBehaviour
{
	static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
	static string mainActivityClassName = "com.unity3d.player.UnityPlayerActivity";
    public string NotificationText;
    public string appName;
    public bool EnableLocalNotification;
    public bool isDebugOn;
    public int HoursDelay;

    void Start ()
    {
        // Checked once per component start; a null NotificationText throws here instead of being
        // skipped.
        if (EnableLocalNotification && NotificationText.Length > 0)
        {
            if (isDebugOn)
            {
                // Debug mode uses 120 seconds for both the first delay and the repeat, ignoring
                // HoursDelay and NotificationText.
                SendRepeatingNotification(1, 2 * 60, 2 * 60, "app_icon", appName, "TEST NOTIFICATION. DEBUG MODE IS ON.", new Color32(0xff, 0x44, 0x44, 0xff));
                Debug.Log("Test Notification Call Sent.");
            }
            else
            {
                // Hours become seconds here; HoursDelay 24 gives 86400.
                SendRepeatingNotification(1, HoursDelay * 60 * 60, HoursDelay * 60 * 60, "app_icon", appName, NotificationText, new Color32(0xff, 0x44, 0x44, 0xff));
            }
        }
    }

    public void SendRepeatingNotification(int id, long delay, long timeout, string iconName, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        AndroidJavaClass notificationManager = new AndroidJavaClass(fullClassName);
        if (notificationManager != null)
        {
            // Arguments are positional and must match the Java method's parameter order.
            notificationManager.CallStatic("SetRepeatingNotification", new object[] {
                id,
                delay*1000,
                title,
                message,
                message,
                timeout*1000,
                sound ? 1 : 0,
                vibrate ? 1 : 0,
                lights ? 1 : 0,
                iconName,
                iconName,
                (bgColor.r * 256 * 256 + bgColor.g * 256 + bgColor.b),
                mainActivityClassName
            });
        }
    }
}
