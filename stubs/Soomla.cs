// Stand-in for Soomla Profile, a sign-in and social service: a login always succeeds on this device and an
// upload is kept here instead of being posted.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// OnSocialActionFailed and OnSocialActionCancelled are never raised: here a login and an upload always succeed.
#pragma warning disable CS0414

namespace Soomla.Profile {
	public enum Provider { FACEBOOK, GOOGLE, TWITTER }

	public enum SocialActionType { UPDATE_STATUS, UPDATE_STORY, UPLOAD_IMAGE }

	public class UserProfile {
		public Provider Provider;
	}

	public static class ProfileEvents {
		public static event Action<Provider, SocialActionType, string> OnSocialActionFinished;
		public static event Action<Provider, SocialActionType, string, string> OnSocialActionFailed;
		public static event Action<Provider, SocialActionType, string> OnSocialActionStarted;
		public static event Action<Provider, SocialActionType, string> OnSocialActionCancelled;
		public static event Action<UserProfile, string> OnLoginFinished;

		internal static void loginFinished (UserProfile profile, string payload) {
			if (OnLoginFinished != null) OnLoginFinished(profile, payload);
		}

		internal static void socialActionStarted (Provider provider, SocialActionType action, string payload) {
			if (OnSocialActionStarted != null) OnSocialActionStarted(provider, action, payload);
		}

		internal static void socialActionFinished (Provider provider, SocialActionType action, string payload) {
			if (OnSocialActionFinished != null) OnSocialActionFinished(provider, action, payload);
		}

		internal static void reset () {
			OnSocialActionFinished = OnSocialActionStarted = OnSocialActionCancelled = null;
			OnSocialActionFailed = null;
			OnLoginFinished = null;
		}
	}

	public static class SoomlaProfile {
		static readonly HashSet<Provider> loggedIn = new HashSet<Provider>();
		/// <summary>
		/// The title and message of each finished upload.
		/// </summary>
		public static readonly List<string> uploads = new List<string>();

		public static void Initialize () {
		}

		public static bool IsLoggedIn (Provider provider) {
			return loggedIn.Contains(provider);
		}

		public static void Login (Provider provider) {
			loggedIn.Add(provider);
			ProfileEvents.loginFinished(new UserProfile { Provider = provider }, "");
		}

		/// <summary>
		/// Started at once; the screen is taken at the end of the frame and the upload finishes in the next.
		/// </summary>
		public static void UploadCurrentScreenShot (MonoBehaviour mb, Provider provider, string title, string message, string payload) {
			mb.StartCoroutine(upload(provider, title + ": " + message, payload));
		}

		static IEnumerator upload (Provider provider, string post, string payload) {
			ProfileEvents.socialActionStarted(provider, SocialActionType.UPLOAD_IMAGE, payload);
			yield return null;
			uploads.Add(post);
			ProfileEvents.socialActionFinished(provider, SocialActionType.UPLOAD_IMAGE, payload);
		}

		internal static void reset () {
			loggedIn.Clear();
			uploads.Clear();
			ProfileEvents.reset();
		}
	}
}
