/*
 * Fills one achievement row from its configuration and the user's progress, if there is any.
 * SetData picks the description, progress bar and counter from the current stage. It shows the
 * reward only when it is positive and ends by switching to the unlocked, full-opacity mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using mercApp.models;
using mercApp.models.Constants;

namespace prefabs
{
	public class AchievementEntity : UIBehaviour
	{

		private const int ACV_LOCKED = 0;
		private const int ACV_UNLOCKED = 1;

		public GameObject _content;
		public Image _imgAchievement;
		public Text _textTitle;
		public Text _textDate;
		public Text _textDescription;
		public GameObject _rewardContainer;
		public Image _imgReward;
		public Text _textRewardVal;
		public Text _textRewardScore;
		public Slider _progress;
		public Text _textProgress;

		public void SetData(Achievement conAcv)
		{
			User.UserAchievement userAcv =  conAcv.GetUserAchievement();


			_textTitle.text = conAcv.GetTitle();

			int reward;
			if (userAcv != null)
			{
				// The completion time is shown as a short local date, or left blank if the
				// achievement is not done.
				_textDate.text = userAcv.dtDone.HasValue ? string.Format("{0:d}", userAcv.dtDone.Value.ToLocalTime()) : string.Empty;

				_textRewardScore.text = conAcv.GetScoreText(userAcv.stage);
				conAcv.GetIcon( sprite => _imgAchievement.sprite = sprite );
				reward = conAcv.GetReward(userAcv.stage);

			    // A done stage whose progress and requirement are both zero counts as finished:
			    // the text moves to the next stage and the bar is full.
			    bool currentAchieved = userAcv.dtDone.HasValue && userAcv.progress == 0 && userAcv.required == 0;

                if(currentAchieved) {
                    _textDescription.text = conAcv.GetDescription(userAcv.stage + 1);
                    _progress.value = 100;
                    // The counter shows the threshold of the current stage, read from the stages
                    // list by stage index.
                    _textProgress.text = conAcv.stages[userAcv.stage].ToString("N0");
                }
			    else
			    {
                    _textDescription.text = conAcv.GetDescription(userAcv.stage);
                    // Both values are measured from offset, so the bar covers only the current
                    // stage: with offset 100, progress 150 and required 200, the bar reads 50.
                    int progress = userAcv.progress - userAcv.offset;
                    int required = userAcv.required - userAcv.offset;
                    _progress.value = ((float)progress / required) * 100;
                    // The counter shows raw totals, not offset ones: "150 / 200" in that example.
                    _textProgress.text = string.Format("{0} / {1}", userAcv.progress.ToString("N0"), userAcv.required.ToString("N0"));
                }
			}
			else
			{
				_textDate.text = string.Empty;
				_textDescription.text = conAcv.GetDescription(0);
				_textRewardScore.text = conAcv.GetScoreText(0);
				reward = conAcv.GetReward(0);
				_progress.value = 0f;
				// With no user record, the row shows stage 0 with nothing done.
				_textProgress.text = string.Format("{0} / {1}", 0, conAcv.stages[0]);
			}

			if (reward > 0)
			{
				_textRewardVal.text = reward.ToString();
				_rewardContainer.gameObject.SetActive(true);
			}
			else
			{
				_rewardContainer.gameObject.SetActive(false);
			}

			SetDisplayMode(ACV_UNLOCKED);
		}

		public void SetActive(bool active)
		{
			_content.SetActive(active);
		}

		#region DISPLAY MODE

		private void SetDisplayMode(int displayMode)
		{
			bool locked = displayMode == ACV_LOCKED;
			// Locked rows are dimmed to quarter opacity; this needs a CanvasGroup on the same
			// object.
			GetComponent<CanvasGroup>().alpha = locked ? 0.25f : 1;
		}

		#endregion
    }
}
