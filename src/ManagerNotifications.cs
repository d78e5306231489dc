/*
 * Both the startup hook and the notification-opened handler are empty.
 */
using UnityEngine;

public class ManagerNotifications : MonoBehaviour
{

    public static void _Start()
    {
    }


    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }


}
