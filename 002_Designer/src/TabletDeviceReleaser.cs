/// <summary>
/// Removes the tablet devices WPF has registered by reflecting on non-public InputManager members.
/// It reads a provider object from a property, then calls a method on it with device index 0 while
/// the device collection is not empty.
/// </summary>
internal sealed class TabletDeviceReleaser {
	public static void ReleaseTabletDevices () {
		System.Windows.Input.TabletDeviceCollection devices = System.Windows.Input.Tablet.TabletDevices;
		if (devices.Count > 0) {
			System.Type inputManagerType = typeof(System.Windows.Input.InputManager);
			// A property its hidden name does not find gives no provider, so the devices are left as they are.
			System.Reflection.PropertyInfo providerProperty = inputManagerType.GetProperty(StringTable.ResolveString(-1319288764), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			object provider = providerProperty == null ? null : providerProperty.GetValue(System.Windows.Input.InputManager.Current, null);
			if (provider != null) {
				System.Type providerType = provider.GetType();
				// The loop ends only when the count reaches zero, so each call must remove one
				// device.
				while (devices.Count > 0) {
					providerType.InvokeMember(StringTable.ResolveString(-1319288406), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, provider, new object[]{0u});
				};
			}
		}
	}
}
