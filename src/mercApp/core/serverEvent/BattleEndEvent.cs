/*
 * Server event that carries a battle result. Fire hands the event to every handler subscribed to
 * the static On event, which is shared by all instances, and does nothing when none are
 * subscribed.
 */
using mercApp.models.types;

namespace mercApp.core.serverEvent
{
	public class BattleEndEvent : IServerEvent
	{

		public static event OnBattleEndEventDelegate On;

		public BattleEndData battleEnd;

		public void Fire()
		{
			if (On != null)
			{
				On(this);
			}
		}


		public class BattleEndData
		{
			public bool isWinner;
			public Ware loot;
			public int medEvac;
		}

		public delegate void OnBattleEndEventDelegate(BattleEndEvent e);
	}
}
