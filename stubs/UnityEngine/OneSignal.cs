// Stand-in for OneSignal's OSNotificationOpenedResult (OneSignal Unity SDK): the data of an opened notification.
public class OSNotificationOpenedResult
{
}
