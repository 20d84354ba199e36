/*
 * Decides on each Start whether to show a rate-us popup, using a counter saved in PlayerPrefs. The
 * popup fades in through DoLerpAlpha and blocks taps through gc.canTap. It gets its button
 * listeners only once it is fully visible. Each button saves a new counter value, and then
 * HidePopup removes the listeners and fades the popup out before deactivating it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace JumpIt
{
	public class RateUsManager : MonoBehaviour
	{
		public GameController gc;
		public Button btnYes;
		public Button btnLater;
		public Button btnNever;
		public CanvasGroup popupCanvasGroup;

		/// <summary>
		/// Threshold the stored counter must pass, after its increment, before the popup appears.
		/// </summary>
		public int NumberOfLevelPlayedToShowRateUs = 1;

		public string iOSURL = string.Empty;
		public string ANDROIDURL = string.Empty;

		void Awake()
		{
			popupCanvasGroup.alpha = 0f;
			popupCanvasGroup.gameObject.SetActive (false);
		}

		void Start()
		{
			CheckIfPromptRateDialogue ();
		}

		void AddButtonListeners()
		{
			btnYes.onClick.AddListener (OnClickedYes);
			btnLater.onClick.AddListener (OnClickedLater);
			btnNever.onClick.AddListener (OnClickedNever);
		}

		void RemoveButtonListener()
		{
			btnYes.onClick.RemoveListener (OnClickedYes);
			btnLater.onClick.RemoveListener (OnClickedLater);
			btnNever.onClick.RemoveListener (OnClickedNever);
		}

		void OnClickedYes()
		{
			Application.OpenURL (Application.platform == RuntimePlatform.IPhonePlayer ? iOSURL : ANDROIDURL);
			PlayerPrefs.SetInt ("NumberOfLevelPlayedToShowRateUs", -5);
			PlayerPrefs.Save ();
			HidePopup ();
		}

		void OnClickedLater()
		{
			// Zero restarts the count, so the next Start resets it to 1 without prompting.
			PlayerPrefs.SetInt ("NumberOfLevelPlayedToShowRateUs", 0);
			PlayerPrefs.Save ();
			HidePopup ();
		}

		void OnClickedNever()
		{
			PlayerPrefs.SetInt ("NumberOfLevelPlayedToShowRateUs", -5);
			PlayerPrefs.Save ();
			HidePopup ();
		}

		void CheckIfPromptRateDialogue()
		{
			int numberOfLevelPlayedToShowRateUs = PlayerPrefs.GetInt ("NumberOfLevelPlayedToShowRateUs");

			// -5 is written by Yes and Never and stops all further prompts.
			if (numberOfLevelPlayedToShowRateUs != -5)
			{
				if (numberOfLevelPlayedToShowRateUs <= 0)
				{
					PlayerPrefs.SetInt ("NumberOfLevelPlayedToShowRateUs", 1);
				}
				else
				{
					numberOfLevelPlayedToShowRateUs++;

					// With the default threshold of 1, a stored 1 becomes 2, which is above 1, so
					// the popup shows. The counter isn't saved on this path and stays 1 until a
					// button writes it.
					if (numberOfLevelPlayedToShowRateUs > NumberOfLevelPlayedToShowRateUs)
					{
						PromptPopup ();
					}
					else
					{
						PlayerPrefs.SetInt("NumberOfLevelPlayedToShowRateUs", numberOfLevelPlayedToShowRateUs);
						PlayerPrefs.Save ();
					}
				}
			}
		}

		public void PromptPopup()
		{
			gc.canTap = false;
			popupCanvasGroup.alpha = 0f;
			popupCanvasGroup.gameObject.SetActive (true);
			StartCoroutine( DoLerpAlpha (popupCanvasGroup, 0f, 1f, 1f, () => {
				AddButtonListeners();
			}));
		}

		void HidePopup()
		{
			gc.canTap = true;
			// Listeners are removed before the fade-out, so a tap during it does nothing and they
			// aren't added twice on the next prompt.
			RemoveButtonListener ();
			StartCoroutine (DoLerpAlpha (popupCanvasGroup, 1f, 0f, 1f, () => {
				popupCanvasGroup.gameObject.SetActive (false);
			}));
		}

		public IEnumerator DoLerpAlpha(CanvasGroup c, float from, float to, float time, Action callback)
		{
			float timer = 0f;
			c.alpha = from;

			while (timer <= time)
			{
				timer += Time.deltaTime;
				// Mathf.Lerp clamps timer / time to 1, so an overshooting last frame can't push
				// alpha past the target.
				c.alpha = Mathf.Lerp (from, to, (timer / time));
				yield return null;
			}

			c.alpha = to;

			if (callback != null)
				callback ();
		}
	}
}
