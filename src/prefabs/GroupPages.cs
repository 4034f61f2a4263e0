using mercApp.core;
using mercApp.models;
using mercApp.tutorial;
using scene;
using scene.ui;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class GroupPages : PageCollection
	{
		private void OnEnable()
		{
			Group.Changed += OnGroupChanged;
			// Tabs are brought up to date on every show, not only on change events.
			UpdateTabs();
			GameController.instance.feedback.AddTutorialStep(Tutorial.GroupStep()).Show();
			// Rank decides which hint flags are set: from the join rank join only, from the create
			// rank both.
			if (Models.user.rank >= Group.MIN_RANK_TO_JOIN && Models.user.rank < Group.MIN_RANK_TO_CREATE)
			{
				PlayerPrefs.SetInt("bubble.group.hint.join", 1);
				// Refires the group change so listeners pick up the new hint flags.
				Group.MaybeFireChanged(null, Models.group);
			}
			else if (Models.user.rank >= Group.MIN_RANK_TO_CREATE)
			{
				PlayerPrefs.SetInt("bubble.group.hint.join", 1);
				PlayerPrefs.SetInt("bubble.group.hint.create", 1);
				Group.MaybeFireChanged(null, Models.group);
			}
		}

		private void OnDisable()
		{
			Group.Changed -= OnGroupChanged;
		}

		private void OnGroupChanged(object sender, ChangedArgs<Group> e)
		{
			UpdateTabs();
		}
	}
}
