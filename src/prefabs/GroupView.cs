/*
 * Displays any group passed as IGroupProfileable: name with tag, points, member count, profile
 * text, logo, members, applicants and achievements. It also drives the application flow for users
 * without a group. DisplayGroup must run before the other public methods, because they read the
 * _group it stores. The application buttons behave as a small state machine. Start leads to the
 * text field with Submit and Stop. Stop goes back to Start. A successful Submit shows Cancel, and
 * a successful Cancel shows Start again.
 */
using mercApp.core;
using mercApp.core.actions;
using mercApp.models;
using mercApp.models.profiles;
using scene.ui.page;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class GroupView : MonoBehaviour
	{
        /// <summary>
        /// Compared with the trimmed application text, and passed into the error message as
        /// "length".
        /// </summary>
        public static readonly int MIN_APPLICATION_LENGTH = 0;

		private IGroupProfileable _group;

		public Logo groupIcon;
		public Text groupName;
		public Text points;
		public Text memberCount;
		public Text maxMembers;
		public Text profileText;

		public GameObject memberPrefab;
		public GameObject membersLeftCol;
		public GameObject membersRightCol;

		public Button applicationStart;
		public Button applicationStop;
		public Button applicationSubmit;
        public Button applicationCancel;
		public InputField applicationText;

		public Text noApplication;

		public GameObject acvPrefab;
		public GameObject acvContainer;

        /// <summary>
        /// Old member and achievement instances are cleared before new ones are added. The object
        /// is activated only after every section is filled.
        /// </summary>
        public void DisplayGroup(IGroupProfileable group)
        {
            _group = group;

            ClearMemberDisplay();
            ClearAcvDisplay();
            PrepareBaseInfo();
            PrepareApplication();
            PrepareMembersAndApplicants();
            PrepareAchievements();

            gameObject.SetActive(true);
        }

        public bool ContainsUserGroup()
        {
            // True when the shown group is the one stored in Models.group for the current user.
            return _group.groupID == Models.group.groupID;
        }

        private void PrepareBaseInfo()
        {
            // Tag goes in brackets before the name. For example, tag "ABC" and name "Foxes" give
            // "[ABC] Foxes".
            groupName.text = string.Format("[{0}] {1}", _group.tag, _group.name);
            points.text = Models.i18n.Get("group.points", "points", _group.rankPoints);
            memberCount.text = _group.members.Count.ToString();
            maxMembers.text = Group.MAX_MEMBERS.ToString();

            // A profile of only whitespace counts as empty. It gets an italic, centered
            // placeholder through rich-text tags instead of the stored text.
            if (_group.profileText.Trim() != string.Empty)
            {
                profileText.text = _group.profileText;
                profileText.alignment = TextAnchor.MiddleLeft;
            }
            else
            {
                profileText.text = "<i>" + Models.i18n.Get("group.noProfileText") + "</i>";
                profileText.alignment = TextAnchor.MiddleCenter;
            }

            SetLogo(_group.image);
        }

        /// <summary>
        /// Nothing is offered unless the user has no group and CanJoinGroup allows it. Start
        /// appears only while the group is searching and no application is pending. Cancel appears
        /// while an application is pending, and the noApplication note appears when the group is
        /// not searching.
        /// </summary>
        private void PrepareApplication()
        {
            var canApply = !Models.user.hasGroup && Models.user.CanJoinGroup();

            applicationStart.gameObject.SetActive(canApply && _group.searching && !_group.applying);
            applicationStop.gameObject.SetActive(false);
            applicationSubmit.gameObject.SetActive(false);
            applicationCancel.gameObject.SetActive(canApply && _group.applying);
            applicationText.gameObject.SetActive(false);
            noApplication.gameObject.SetActive(canApply && !_group.searching);
        }

        /// <summary>
        /// Entries alternate between columns by running index: 0 left, 1 right, 2 left.
        /// </summary>
        private void PrepareMembersAndApplicants()
        {
            var memberIndex = 0;

            foreach (var member in _group.members)
            {
                var parent = memberIndex % 2 == 0 ? membersLeftCol : membersRightCol;
                var user = parent.AddInstance<GroupMember>(memberPrefab);
                user.Init(_group, member.Value);
                memberIndex++;
            }


            // Applicants are read only when the object is a concrete Group. They keep the member
            // index, so the alternation continues without restarting.
            if (_group is Group)
            {
                foreach (var applicant in (_group as Group).applicants)
                {
                    var parent = memberIndex % 2 == 0 ? membersLeftCol : membersRightCol;
                    var user = parent.AddInstance<GroupMember>(memberPrefab);
                    user.Init(_group, applicant);
                    memberIndex++;
                }
            }
        }

        private void PrepareAchievements()
        {
            foreach (var acv in _group.achievements)
            {
                var profileAcv = acvContainer.AddInstance<ProfileAchievement>(acvPrefab);
                profileAcv.SetData(acv.acvID, acv.stage);
            }
        }

        /// <summary>
        /// The field is emptied on each start, so no earlier draft reappears.
        /// </summary>
        public void StartApplication()
        {
            applicationText.text = string.Empty;

            applicationStart.gameObject.SetActive(false);
            applicationStop.gameObject.SetActive(true);

            applicationSubmit.gameObject.SetActive(true);
            applicationText.gameObject.SetActive(true);
        }

        public void StopApplication()
        {
            applicationStart.gameObject.SetActive(true);
            applicationStop.gameObject.SetActive(false);

            applicationSubmit.gameObject.SetActive(false);
            applicationText.gameObject.SetActive(false);
        }

        public void SubmitApplication()
        {
            // Up to the server to determine what to do if search is off

            if (applicationText.text.Trim().Length < MIN_APPLICATION_LENGTH)
            {
                Dialog.Show(Models.i18n.Get("error"), Models.i18n.Get("group.application.messageLength", "length", MIN_APPLICATION_LENGTH));
                return;
            }

            // The trimmed text is sent. The buttons switch to the pending state only inside the
            // result callback.
            new AddApplication(_group.groupID, applicationText.text.Trim()).Run(result =>
            {
                applicationStop.gameObject.SetActive(false);
                applicationSubmit.gameObject.SetActive(false);
                applicationText.gameObject.SetActive(false);
                applicationCancel.gameObject.SetActive(true);
            });
        }

        public void CancelApplication()
        {
            // Start is shown again in the callback without rechecking whether the group is still
            // searching.
            new CancelApplication(_group.groupID).Run(result =>
            {
                applicationStart.gameObject.SetActive(true);
                applicationCancel.gameObject.SetActive(false);
            });
        }

		/// <summary>
		/// Unity's Destroy takes effect at the end of the frame, so iterating the transform while
		/// destroying its children is allowed.
		/// </summary>
		private void ClearMemberDisplay()
		{
			foreach (Transform child in membersLeftCol.transform)
				Destroy(child.gameObject);

			foreach (Transform child in membersRightCol.transform)
				Destroy(child.gameObject);
		}

		private void ClearAcvDisplay()
		{
			foreach (Transform child in acvContainer.transform)
				Destroy(child.gameObject);
		}

        /// <summary>
        /// Only stores the group. Nothing is redrawn until DisplayGroup runs.
        /// </summary>
        public void SetGroup(IGroupProfileable group)
		{
			_group = group;
		}

		public void SetLogo(string image)
		{
            groupIcon.SetData("group", image);
		}
	}
}
