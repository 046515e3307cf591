// Stands in for the iOS native plug-in's push notification controller; the game runs as Android here, so no device token ever arrives.
public class IOSNotificationController : Singletone<IOSNotificationController>
{
}

public class IOSNotificationDeviceToken
{
	public string tokenString;
}
