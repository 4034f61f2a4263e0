/*
 * Bridges C# to native functions linked into the app through the "__Internal" import. A caller
 * registers a callback and starts native signature generation. The public receive method then
 * splits a comma-separated result and passes it to that callback. Achievement reports pass
 * straight through.
 */
using System;
using UnityEngine;

public class SealGameCenter : MonoBehaviour {


    [System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void SocialGenerateIdentityVerificationSignature();

	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void SocialReportAchievement(string achievementID, float progress, bool showsCompletionBanner);

	private static OnVerificationSignatureDelegate _onVerificationSignatureDelegate;

	public delegate void OnVerificationSignatureDelegate (string publicKeyUrl, string signature, string salt, string timestamp);

	private void Awake() {
	}

	public void ReceiveVerificationSignature(string data) {

        // Needs at least four fields in the order key URL, signature, salt, timestamp. Fewer
        // fields throw IndexOutOfRangeException, and any extra fields are ignored.
        string[] dataSplits = data.Split (',');

        if (_onVerificationSignatureDelegate != null) {
			_onVerificationSignatureDelegate (dataSplits [0], dataSplits [1], dataSplits [2], dataSplits [3]);
		}

	}

	public static void GetIdentityVerificationSignature(OnVerificationSignatureDelegate onVerificationSignatureDelegate) {
		// One static slot holds the callback, so a second request replaces the first. The slot is
		// never cleared after use.
		_onVerificationSignatureDelegate = onVerificationSignatureDelegate;
		SocialGenerateIdentityVerificationSignature();
	}

	public static void ReportAchievement(string achievementID, float progress, bool showsCompletionBanner) {
		SocialReportAchievement(achievementID, progress, showsCompletionBanner);
	}

}
