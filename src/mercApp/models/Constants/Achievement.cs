using System;
using System.Collections.Generic;
using scene;
using UnityEngine;

namespace mercApp.models.Constants
{
	public class Achievement
	{
		public int id;
		/// <summary>
		/// The progress each stage requires.
		/// </summary>
		public List<int> stages;
		/// <summary>
		/// Coins each stage rewards; 0 for none.
		/// </summary>
		public List<int> rewards;
		public List<int> scores;

		/// <summary>
		/// The user's progress; null before any.
		/// </summary>
		public User.UserAchievement GetUserAchievement()
		{
			User.UserAchievement userAcv;
			Models.user.achievements.TryGetValue(id, out userAcv);
			return userAcv;
		}

		public string GetTitle()
		{
			return Models.i18n.Get("achievement_" + id + "_title");
		}

		/// <summary>
		/// Past the last stage, the last stage's description.
		/// </summary>
		public string GetDescription(int stage)
		{
			return Models.i18n.Get("achievement_" + id + "_description", "value", stages[Math.Min(stage, stages.Count - 1)]);
		}

		public string GetScoreText(int stage)
		{
			return Models.i18n.Get("achievement.score", "score", scores[stage]);
		}

		public void GetIcon(Action<Sprite> callback)
		{
			ResourceHolder.LoadResourceEvent += resources => callback(resources.achievementsNamed[id.ToString()]);
		}

		public int GetReward(int stage)
		{
			return rewards[stage];
		}
	}
}
