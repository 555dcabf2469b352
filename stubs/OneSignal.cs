// Stand-in for two types of the push-notification SDK that src/OneSignal.cs refers to (not the SDK's
// code). Nothing calls a member of them, so they have none.
public class OSPermissionState {
}

public class OSSubscriptionState {
}
