/// <summary>
/// Plain data holders: an email subscription state, a before and after pair of such states, and a
/// bundle of permission, push subscription and email states.
/// </summary>
public class OSEmailSubscriptionState {
    public string emailUserId;
    public string emailAddress;
    public bool subscribed;
}

public class OSEmailSubscriptionStateChanges {
    public OSEmailSubscriptionState to;
    public OSEmailSubscriptionState from;
}

public class OSPermissionSubscriptionState {
	public OSPermissionState permissionStatus;
	public OSSubscriptionState subscriptionStatus;
	public OSEmailSubscriptionState emailSubscriptionStatus;
}
