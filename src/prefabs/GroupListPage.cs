/*
 * Searches groups by name through SearchGroup and fills a scroller with the results. A search
 * starts when UiController raises InitializedEvent while the page is enabled, or when Return is
 * pressed in the focused, non-empty search field. SetGroup stores a group that the next OnEnable
 * shows in viewArea.
 */
using System.Collections.Generic;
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
	public class GroupListPage : TabPage
	{
		private List<GroupListEntry> _groupEntries = new List<GroupListEntry>();

		public GroupListScroller groupListScroller;
		public GameObject loadingHint;
		public GameObject noDataHint;

		public GroupView viewArea;

		public InputField _searchTerm;
		public Text _captionSearch;

		private IGroupProfileable _group;

		private void Clear()
		{
			foreach (GroupListEntry _entry in _groupEntries)
				Destroy(_entry.gameObject);
			_groupEntries.Clear();
		}

		public override string GetTitle()
		{
			return Models.i18n.Get("groupSearch");
		}

		/// <summary>
		/// The text field is configured for the on-screen keyboard.
		/// </summary>
		private void Awake()
		{
			_searchTerm.keyboardType = TouchScreenKeyboardType.Default;
			_searchTerm.inputType = InputField.InputType.AutoCorrect;
			_searchTerm.shouldHideMobileInput = false;
		}

		private void OnEnable()
		{
			UiController.InitializedEvent += Search;

			// The view is hidden first. GroupView.DisplayGroup activates it again only when a
			// group is waiting.
			viewArea.gameObject.SetActive(false);

			if (_group != null)
			{
				viewArea.DisplayGroup(_group);
				// The stored group is cleared after display, so it is shown on one enable only.
				_group = null;
			}
		}

		private void OnDisable()
		{
			UiController.InitializedEvent -= Search;
		}

		/// <summary>
		/// Input.GetKey stays true while Return is held. Emptying the field right after Search
		/// makes the condition false on the next frame, which stops a repeat search.
		/// </summary>
		private void Update()
		{
			if (_searchTerm.isFocused && _searchTerm.text != string.Empty && Input.GetKey(KeyCode.Return))
			{
				Search();
				_searchTerm.text = string.Empty;
			}
		}

		public void CreateList(List<SearchGroup.GroupInfo> groups)
		{
		    groupListScroller.SetData(groups);
		}

		/// <summary>
		/// The term is read before the request is sent, so later typing does not change this
		/// search. Only the loading hint is visible until the callback runs.
		/// </summary>
		public void Search()
		{
            Clear();
			var searchString = _searchTerm.text;

			noDataHint.SetActive(false);
		    groupListScroller.gameObject.SetActive(false);
		    loadingHint.SetActive(true);

            new SearchGroup(searchString).Run(result =>
			{
			    CreateList(result.groups);
			    
                // Jumping to the first entry happens only when there is something to show.
                if(result.groups.Count > 0)
                    groupListScroller.ToFirst();

			    loadingHint.SetActive(false);
			    groupListScroller.gameObject.SetActive(result.groups.Count > 0);
                noDataHint.SetActive(result.groups.Count == 0);
			});
		}

		public void SetGroup(IGroupProfileable group)
		{
			_group = group;
		}
	}
}
