/*
 * Lets a user who has no group and enough rank create one. The caption texts are rewritten only
 * when Localization.Changed fires while the page is enabled. OnSubmit checks rank, then the
 * trimmed name length, then the trimmed tag length. On success it runs CreateGroup and switches to
 * the "group.view" window when the result arrives.
 */
using System;
using mercApp.core.actions;
using mercApp.models;
using scene.ui.page;
using UnityEngine.UI;

namespace prefabs
{
    public class GroupCreatePage : TabPage
    {
        public Text nameCaption;
        public Text tagCaption;
        public Text profileTextCaption;
        public Text submitCaption;
        public Text nameInput;
        public Text tagInput;
        public Text profileTextInput;

        public override string GetTitle()
        {
            return Models.i18n.Get("groupCreate");
        }

        /// <summary>
        /// Both conditions must hold. A user who already has a group, or whose rank is below
        /// Group.MIN_RANK_TO_CREATE, never sees this page.
        /// </summary>
        public override bool IsEnabled()
        {
            return Models.user.hasGroup == false && Models.user.rank >= Group.MIN_RANK_TO_CREATE;
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps an inactive page from rewriting
        /// its captions.
        /// </summary>
        void OnEnable()
        {
            Localization.Changed += OnLocalizationChanged;
        }

        void OnDisable()
        {
            Localization.Changed -= OnLocalizationChanged;
        }

        void OnLocalizationChanged(object sender, ChangedArgs<Localization> e)
        {
            nameCaption.text = Models.i18n.Get("group.create.name");
            tagCaption.text = Models.i18n.Get("group.create.tag");
            profileTextCaption.text = Models.i18n.Get("group.create.profileText");
            submitCaption.text = Models.i18n.Get("group.create.submit");
        }

        /// <summary>
        /// The checks run in a fixed order. The first one that fails shows an error dialog and
        /// returns before any request is built.
        /// </summary>
        public void OnSubmit()
        {
            if (Models.user.CanCreateGroup() == false)
            {
                Dialog.Show(Models.i18n.Get("error"), Models.i18n.Get("group.create.rankError"));
                return;
            }

            var name = nameInput.text.Trim();
            var tag = tagInput.text.Trim();

            // Length is measured after trimming, so a name of only spaces counts as 0. Both bounds
            // are inclusive: a name exactly NAME_MIN_LENGTH long passes.
            if (name.Length < Group.NAME_MIN_LENGTH || name.Length > Group.NAME_MAX_LENGTH)
            {
                Dialog.Show(Models.i18n.Get("error"), Models.i18n.Get("group.create.nameLengthError"));
                return;
            }

            if (tag.Length < Group.TAG_MIN_LENGTH || tag.Length > Group.TAG_MAX_LENGTH)
            {
                Dialog.Show(Models.i18n.Get("error"), Models.i18n.Get("group.create.tagLengthError"));
                return;
            }

            // The callback ignores the result and only opens the group view window.
            new CreateGroup(name, tag, profileTextInput.text).Run(result =>
            {
                Window.Show("group.view");
            });
        }
    }
}
