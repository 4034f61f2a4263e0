/*
 * Lists the user's group wars. Loading happens only when Group.Changed fires while the page is
 * enabled and the user has a group. The loading hint stays up until GetGroupWars returns. Then
 * either the no-data hint or the scroller, scrolled to its first entry, is shown.
 */
using mercApp.core.actions;
using mercApp.models;
using scene.ui.page;
using UnityEngine;

namespace prefabs
{
    public class GroupWarListPage : TabPage
    {
        public GroupWarListScroller listScroller;
        public GameObject loadingHint;
        public GameObject noDataHint;

        public override string GetTitle()
        {
            return Models.i18n.Get("groupWar.title");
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

	    private void Refresh()
        {
            listScroller.gameObject.SetActive(false);
            loadingHint.SetActive(true);
            noDataHint.SetActive(false);

            new GetGroupWars().Run(result =>
            {
                if(result.groupWars.Count == 0)
                {
                    loadingHint.SetActive(false);
                    noDataHint.SetActive(true);
                    listScroller.gameObject.SetActive(false);
                }
                else{
                    listScroller.SetData(result.groupWars);
                    listScroller.ToFirst();

                    loadingHint.SetActive(false);
                    listScroller.gameObject.SetActive(true);
                }
            });
        }

        private void OnGroupChanged(object sender, ChangedArgs<Group> args)
        {
            // Skips the request when the user has no group, which is the same condition that hides
            // the page.
            if (IsEnabled())
                Refresh();
        }
    }
}
