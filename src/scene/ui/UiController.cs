/*
 * Publishes the overlay and content roots as statics in Awake. While enabled, it turns
 * UnlockResearch and BattleEnd server events into the unlock feedback and the battle result
 * window. InitializedEvent queues handlers until Initialize runs and calls later ones at once.
 * Awake clears both the flag and the queue, so handlers added before Awake are dropped and
 * Initialize must come after it.
 */
using System;
using mercApp.core.serverEvent;
using mercApp.models;
using prefabs;
using UnityEngine;

namespace scene.ui
{
	public class UiController : MonoBehaviour
	{
		public static Overlay overlay;
		public static Content content;

		public Overlay overlayRoot;
		public Content contentRoot;
		public UnlockResearchFeedback unlockResearchFeedback;
		public BattleResultController battleResult;

		private static bool _initialized;
		private static Action _onInitialized;

		/// <summary>
		/// Raised once the UI is ready; a handler added after that runs at once.
		/// </summary>
		public static event Action InitializedEvent
		{
			add { if (_initialized) value(); else _onInitialized += value; }
			remove { _onInitialized -= value; }
		}

		private void Awake()
		{
			overlay = overlayRoot;
			content = contentRoot;
			_initialized = false;
			_onInitialized = null;
		}

		private void OnEnable()
		{
			UnlockResearchEvent.On += OnUnlockResearch;
			BattleEndEvent.On += OnBattleEnd;
		}

		private void OnDisable()
		{
			UnlockResearchEvent.On -= OnUnlockResearch;
			BattleEndEvent.On -= OnBattleEnd;
		}

		private void OnUnlockResearch(UnlockResearchEvent e)
		{
			unlockResearchFeedback.SetData(Models.con.research[e.type]);
			unlockResearchFeedback.gameObject.SetActive(true);
		}

		/// <summary>
		/// The event is the player's own battle, so the player attacked.
		/// </summary>
		private void OnBattleEnd(BattleEndEvent e)
		{
			battleResult.SetData(e.battleEnd.isWinner, e.battleEnd.loot, e.battleEnd.medEvac, true);
			Window.Show(battleResult.name);
		}

		public static void Initialize()
		{
			_initialized = true;
			// The queue is emptied before the call, so each handler runs once. A handler added
			// during the call runs at once because the flag is already set.
			var handlers = _onInitialized;
			_onInitialized = null;
			if (handlers != null) handlers();
		}
	}
}
