using UnityEngine;
using UnityEngine.UI;

namespace Zalrotro {

	/// <summary>
	/// The popup: a title, a message and one button, whose action "ok" closes it and "RewardedVideo"
	/// plays a rewarded video and pays its cash once the video finishes.
	/// </summary>
	public class DialogBox : MonoBehaviour {
		public Text title, message, buttonText;
		string action;

		public void setDialog (string _title, string _message, string _button, string _action) {
			title.text = _title;
			message.text = _message;
			buttonText.text = _button;
			action = _action;
		}

		public void ButtonPressed () {
			if (action == "RewardedVideo") {
				IntegrationManager.Instance.OnRewardedVideoCallBack += onRewardedVideo;
				IntegrationManager.Instance.ShowUnityAds_RewardedVideo ("Cash", 100);
			} else {
				Destroy (gameObject);
			}
		}

		void onRewardedVideo (string _result, string _reward, int _value) {
			IntegrationManager.Instance.OnRewardedVideoCallBack -= onRewardedVideo;
			if (_result == "Finished") {
				GameController.Instance.UpdateCash (_value);
			}
			Destroy (gameObject);
		}
	}
}
