/*
 * Shows and edits the current user's own group, read from Models.group. While the page is enabled,
 * each Group.Changed event rebuilds the page. Before rebuilding, it also sends
 * MarkApplicationsRead when unread applications exist. Logo, profile text, searching flag and
 * deletion are shown only when GroupHelpers.CanEditGroup allows them. Logo, profile text and
 * searching flag are changed through ModifyGroup, which takes a field name and a string value.
 * Deletion needs a confirmation dialog first.
 */
using System.Linq;
using mercApp.core;
using mercApp.core.actions;
using mercApp.models;
using mercApp.models.profiles;
using scene.ui;
using scene.ui.page;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class GroupViewPage : TabPage
	{
		public Button editLogo;
		public Button editProfileText;
		public Button deleteGroup;

		public Logo groupIcon;
		public Text points;
		public Text memberCount;
		public Text maxMembers;
		public Text profileText;
		public InputField profileEdit;

		public GameObject 	memberPrefab;
		public GameObject	membersLeftCol;
		public GameObject	membersRightCol;

		public GameObject searching;
		public Button searchingButton;
		public Image searchingYes;
		public Image searchingNo;

		public LogoBuilderPage logoEditor;

		public GameObject acvPrefab;
		public GameObject acvContainer;

		public override string GetTitle()
		{
			return Models.group.name;
		}

		public override bool IsEnabled()
		{
			return Models.user.hasGroup;
		}

		void OnEnable()
		{
			Group.Changed += OnGroupChanged;
		}

		void OnDisable()
		{
			Group.Changed -= OnGroupChanged;
		}

		/// <summary>
		/// Returns early when the user has no group, since every later step reads Models.group. The
		/// read-marking request passes no callback.
		/// </summary>
		public void OnGroupChanged(object sender, ChangedArgs<Group> args)
		{
			if (Models.user.hasGroup == false)
				return;

			if (Models.group.numUnreadApplications > 0)
				new MarkApplicationsRead().Run(null);

			Refresh();
		}

		/// <summary>
		/// Old instances are cleared before the prepare steps add new ones, so repeated refreshes
		/// do not pile up entries.
		/// </summary>
		public void Refresh()
		{
			ClearMemberDisplay();
			ClearAcvDisplay();
			PrepareEditOptions();
			PrepareBaseInfo();
			PrepareMembersAndApplicants();
			PrepareAchievements();
		}

        /// <summary>
        /// All three edit buttons share one permission check.
        /// </summary>
        private void PrepareEditOptions()
        {
            var canEdit = GroupHelpers.CanEditGroup(Models.group);

            editLogo.SetActive(canEdit);
            editProfileText.SetActive(canEdit);
            deleteGroup.SetActive(canEdit);
        }

	    private void PrepareBaseInfo()
        {
            points.text = Models.i18n.Get("group.points", "points", Models.group.rankPoints);
            memberCount.text = Models.group.members.Count.ToString();
            maxMembers.text = Group.MAX_MEMBERS.ToString();

            if (Models.group.profileText.Trim() != string.Empty)
            {
                // The edit field gets the same text as the display; for an empty profile it gets
                // the stored text, not the placeholder markup.
                profileEdit.text = profileText.text = Models.group.profileText;
                profileText.alignment = TextAnchor.MiddleLeft;
            }
            else
            {
                profileText.text = "<i>" + Models.i18n.Get("group.noProfileText") + "</i>";
                profileEdit.text = Models.group.profileText;
                profileText.alignment = TextAnchor.MiddleCenter;
            }

            // The searching toggle follows the same permission as the edit buttons. Exactly one of
            // the yes/no images is visible.
            searchingButton.SetActive(GroupHelpers.CanEditGroup(Models.group));
            searchingYes.SetActive(Models.group.searching);
            searchingNo.SetActive(!Models.group.searching);

            SetLogo(Models.group.image);
        }

        private void PrepareMembersAndApplicants()
        {
            var memberIndex = 0;

            // Same two-column alternation as GroupView. Applicants continue the member index.
            foreach (var member in Models.group.members)
            {
                var parent = memberIndex % 2 == 0 ? membersLeftCol : membersRightCol;
                var user = parent.AddInstance<GroupMember>(memberPrefab);
                user.Init(Models.group, member.Value);
                memberIndex++;
            }
            
            foreach (var applicant in Models.group.applicants)
            {
                var parent = memberIndex % 2 == 0 ? membersLeftCol : membersRightCol;
                var user = parent.AddInstance<GroupMember>(memberPrefab);
                user.Init(Models.group, applicant);
                memberIndex++;
            }
        }

        private void PrepareAchievements()
        {
            foreach (var acv in Models.group.achievements)
            {
                var profileAcv = acvContainer.AddInstance<ProfileAchievement>(acvPrefab);
                profileAcv.SetData(acv.acvID, acv.stage);
            }
        }


        /// <summary>
        /// ToList copies the children before any Destroy call runs.
        /// </summary>
        private void ClearMemberDisplay()
        {
            foreach (var child in membersLeftCol.Children().ToList())
                Destroy(child);

            foreach (var child in membersRightCol.Children().ToList())
                Destroy(child);
        }

        private void ClearAcvDisplay()
        {
            foreach (var child in acvContainer.Children().ToList())
                Destroy(child);
        }

		/// <summary>
		/// The logo editor is kept on the same image as the displayed icon, so opening it starts
		/// from the current logo.
		/// </summary>
		public void SetLogo(string image)
		{
            groupIcon.SetData("group", image);
            logoEditor.SetLogo("group", image);
		}

        /// <summary>
        /// The profile editor and the searching block swap visibility, so only one is shown at a
        /// time.
        /// </summary>
        public void ShowProfileEdit()
        {
            profileEdit.SetActive(true);
            searching.SetActive(false);
        }

        public void HideProfileEdit()
        {
            profileEdit.SetActive(false);
            searching.SetActive(true);
        }

        /// <summary>
        /// A request goes out only when the trimmed value differs from the stored text. The
        /// displayed text is updated right away and does not wait for a server result.
        /// </summary>
        public void SaveProfileText()
        {
            var value = profileEdit.text.Trim();

            if (value != Models.group.profileText)
                new ModifyGroup("profileText", profileEdit.text).Run(null);

            profileText.text = value;
            HideProfileEdit();
        }

        public void ShowLogoEditor()
        {
            logoEditor.SetActive(true);
        }

        public void HideLogoEditor()
        {
            logoEditor.SetActive(false);
        }

        public void SaveImage()
        {
            var layers = logoEditor._preview._layer;
            // The image key is the first three layer sprite names joined by dots, so the preview
            // needs at least three layers. For example, sprites "bg", "mid" and "top" give
            // "bg.mid.top".
            var image = string.Format("{0}.{1}.{2}", layers[0].sprite.name, layers[1].sprite.name, layers[2].sprite.name);

            // Unchanged logos send no request, but the display and editor are still reset through
            // SetLogo.
            if (image != Models.group.image)
                new ModifyGroup("image", image).Run(null);

            SetLogo(image);
            HideLogoEditor();
        }

        /// <summary>
        /// Either button closes the dialog first. It sends "1" or "0" only when the choice differs
        /// from the current flag, so picking the current state sends nothing.
        /// </summary>
        public void ShowSearchingOption()
        {
            Dialog.Show(Models.i18n.Get("group.searching.title"),
                        Models.i18n.Get("group.searching.text"),
                        Models.i18n.Get("group.searching.yes"), dialog =>
                        {
                            dialog.SlideOut();

                            if (Models.group.searching)
                                return;

                            new ModifyGroup("searching", "1").Run(null);
                        },
                        Models.i18n.Get("group.searching.no"), dialog =>
                        {
                            dialog.SlideOut();

                            if (!Models.group.searching)
                                return;

                            new ModifyGroup("searching", "0").Run(null);
                        });
        }

        public void ShowDeleteOption()
        {
            Dialog.Show(Models.i18n.Get("group.delete.title"),
                        Models.i18n.Get("group.delete.text"),
                        Models.i18n.Get("yes"), dialog =>
                        {
                            // The window is hidden only when the delete result arrives. The dialog
                            // slides out at once, without waiting for it.
                            new DeleteGroup().Run(result =>
                            {
                                UiController.content.window.HideWindow(true);
                            });
                            UiController.overlay.dialog.SlideOut();
                        },
                        Models.i18n.Get("no"));
        }
	}
}
