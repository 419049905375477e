/// <summary>
/// Loads and checks the license kept in the registry settings. With a stored key, Load verifies it
/// and then reads the owner details. Without a key, it counts the trial days left from a stored end
/// date, or starts a 30-day trial when none is stored. VerifyKey splits a Base64 key into a
/// length-prefixed payload and an RSA signature, and checks the signature with SHA-1. It then reads
/// seven '|'-separated fields to set the activation, expiry, trial and license-count values.
/// Activate stores the key and details before verifying them.
/// </summary>
internal sealed class LicenseInfo {
	private bool activated;
	
	private int remainingDays;
	
	/// <summary>
	/// Both flags start true so that an unverified license counts as expired; VerifyKey resets them
	/// before each check.
	/// </summary>
	private bool expired = true;
	
	private bool trialExpired = true;

	private string name;

	private string company;

	private string contact;
	
	private int licenseCount;
	
	public LicenseInfo () {
	}
	
	public string Name {
		get {
			return name;
		}
	}
	
	public string GetCompany () {
		return company;
	}
	
	public int GetLicenseCount () {
		return licenseCount;
	}
	
	public bool IsActivated () {
		return activated;
	}
	
	public bool IsExpired () {
		return expired;
	}
	
	public bool IsTrialExpired () {
		return trialExpired;
	}
	
	public void Load () {
		remainingDays = 0;
		RegistrySettings settings = new RegistrySettings();
		Microsoft.Win32.RegistryKey key = settings.OpenSettings();
		if (key != null) {
			string licenseKey = key.GetValue(StringTable.ResolveString(-1319281430)) as string;
			if (licenseKey != null) {
				// Owner details are read only for a verified key; otherwise name, contact and
				// company keep their previous values.
				if (VerifyKey(licenseKey)) {
					name = key.GetValue(StringTable.ResolveString(-1319281434)) as string;
					contact = key.GetValue(StringTable.ResolveString(-1319281454)) as string;
					company = key.GetValue(StringTable.ResolveString(-1319281458)) as string;
				}
			} else {
				object trialEnd = key.GetValue(StringTable.ResolveString(-1319281606));
				if (trialEnd != null) {
					try {
						long binary = System.Convert.ToInt64(trialEnd);
						// Whole days left, truncated; e.g. 2.5 days gives 2, and a date several
						// days past gives a negative count.
						remainingDays = System.DateTime.FromBinary(binary).Subtract(System.DateTime.Now).Days;
					} catch (System.Exception ) {
						// A stored value that cannot be read as a date counts as no days left.
						remainingDays = 0;
					}
				} else {
					StartTrial(settings);
				}
			}
		} else {
			StartTrial(settings);
		}
		settings.CloseKeys();
	}
	
	private void StartTrial (RegistrySettings settings) {
		Microsoft.Win32.RegistryKey key = settings.CreateSettings();
		if (key != null) {
			// remainingDays becomes 30 only when the settings key could be created; otherwise it
			// stays 0.
			settings.WriteDateTime(StringTable.ResolveString(-1319281606), System.DateTime.Now.AddDays(30d));
			remainingDays = 30;
		}
	}
	
	private bool VerifyKey (string licenseKey) {
		// Reset first, so every early return leaves the license inactive and expired.
		activated = false;
		expired = true;
		trialExpired = true;
		licenseCount = 0;
		if (string.IsNullOrEmpty(licenseKey)) {
			return false;
		}
		System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
		byte[] raw = null;
		try {
			rsa.FromXmlString(StringTable.ResolveString(-1319281610));
			raw = System.Convert.FromBase64String(licenseKey);
		} catch (System.Exception ) {
			return false;
		}
		// A key shorter than 10 bytes is rejected before the length prefix is read.
		if (raw == null || raw.Length < 10) {
			return false;
		}
		// The payload length is little-endian in the first two bytes; e.g. bytes 44 and 1 give 44
		// + 256 = 300.
		int length = raw[0] + (raw[1] << 8);
		byte[] data;
		byte[] signature;
		// The signature is every byte after the payload, so at least one byte must remain.
		if (length > 0 && length < raw.Length - 2) {
			data = new byte[length];
			System.Array.Copy(raw, 2, data, 0, length);
			signature = new byte[raw.Length - 2 - length];
			System.Array.Copy(raw, 2 + length, signature, 0, signature.Length);
			if (rsa.VerifyData(data, new System.Security.Cryptography.SHA1CryptoServiceProvider(), signature)) {
				System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
				// The payload is read as UTF-16 text.
				string text = encoding.GetString(data);
				string[] parts = text.Split(new char[]{'|'});
				if (parts.Length == 7) {
					activated = true;
					System.DateTime date;
					// Expiry applies only when field 3 equals the string-table value; then a field
					// 4 date that cannot be parsed or has passed marks the license expired.
					expired = parts[3] == StringTable.ResolveString(-1319284088) && (System.DateTime.TryParse(parts[4], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date) == false || System.DateTime.Now > date);
					// A field 5 date that cannot be parsed or has passed marks the trial as
					// expired.
					trialExpired = (System.DateTime.TryParse(parts[5], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date) == false || date < System.DateTime.Now);
					// A count that is not a number leaves licenseCount at 0.
					int.TryParse(parts[6], out licenseCount);
					return true;
				}
			}
		}
		return false;
	}
	
	public bool Activate (string licenseKey, string userName, string userContact, string userCompany) {
		RegistrySettings settings = new RegistrySettings();
		Microsoft.Win32.RegistryKey key = settings.CreateSettings();
		if (key != null) {
			key.SetValue(StringTable.ResolveString(-1319281430), licenseKey);
			key.SetValue(StringTable.ResolveString(-1319281434), userName);
			key.SetValue(StringTable.ResolveString(-1319281454), userContact);
			key.SetValue(StringTable.ResolveString(-1319281458), userCompany);
		}
		settings.CloseKeys();
		// The key is stored even if it fails; the result is true only when it verifies and neither
		// expiry flag is set.
		return VerifyKey(licenseKey) && !IsExpired() && !IsTrialExpired();
	}
	
	public int GetRemainingDays () {
		return remainingDays;
	}
}
