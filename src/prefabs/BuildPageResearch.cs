/*
 * Lists one research row per configured research, showing the town's current level. Rows are built
 * on the first town change while the page is not yet initialized, or on Refresh. Each build
 * destroys the previous rows first.
 */
using System.Collections.Generic;
using UnityEngine;
using mercApp.core;
using mercApp.models;
using Extensions = mercApp.core.Extensions;
using Utilities = mercApp.core.Utilities;

namespace prefabs
{
	public class BuildPageResearch : ABuildPage
	{
		private bool _initialized;
		private readonly List<ResearchItem> _items = new List<ResearchItem>();

		private void OnEnable()
		{
			Town.Changed += OnTownChanged;

			var rt = itemContainer.transform as RectTransform;
			if(rt)
			{
				// Scrolls the row container back to its left edge on each enable and keeps its
				// vertical position.
				rt.anchoredPosition = new Vector2(0, rt.anchoredPosition.y);
			}
		}

		private void OnDisable()
		{
			Town.Changed -= OnTownChanged;
		}

		public void OnTownChanged(object sender, ChangedArgs<Town> args)
		{
			if (!_initialized)
			{
				Init();
			}
		}

		public void Refresh()
		{
			_initialized = false;
			Init();
		}

		public override void Init()
		{
			ClearItems();
			foreach (var conResearch in Models.con.research)
			{
				int level = Models.town.research[conResearch.Key];
				var item = itemContainer.AddInstance<ResearchItem>(itemPrefab);
				item.Init(conResearch.Value, level);
				_items.Add(item);
			}

			Utilities.UpdateScrollableWidth(itemContainer, _items);

			_initialized = true;
		}

		private void ClearItems()
		{
			foreach (var item in _items)
			{
				Destroy(item.gameObject);
			}
			_items.Clear();
		}
	}
}
