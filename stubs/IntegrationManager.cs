// Stand-in for the ads and analytics kit, which can't be had here: analytics are logged, and a rewarded video
// ends on the next frame, as a real one ends after its caller has moved on, with videoResult ("Finished" unless a test
// sets "Skipped" or "Failed"); a test may also set hasVideo false, as when no video is loaded.
using System;
using System.Collections;
using UnityEngine;

namespace Zalrotro {
	public class IntegrationManager : MonoBehaviour {
		public static IntegrationManager Instance;
		public GameObject DialogBox;
		public string videoResult = "Finished";
		public bool hasVideo = true;
		public event Action<string, string, int> OnRewardedVideoCallBack;

		public Transform getCanvasTransform {
			get { return transform; }
		}

		void Awake () {
			Instance = this;
		}

		public void UpdateAnalytics (string screen) {
			print ("Analytics: " + screen);
		}

		public void SettingsGamePanel () {
			print ("Ads kit: settings panel");
		}

		public bool hasUnityAds_RewardedVideo () {
			return hasVideo;
		}

		public void ShowUnityAds_RewardedVideo (string reward, int value) {
			StartCoroutine (PlayVideo (reward, value));
		}

		IEnumerator PlayVideo (string reward, int value) {
			yield return null;
			if (OnRewardedVideoCallBack != null) {
				OnRewardedVideoCallBack (videoResult, reward, value);
			}
		}
	}
}
