/*
 * Server event naming a research type. Fire passes it to the static On subscribers, if any.
 */
namespace mercApp.core.serverEvent
{
	public class UnlockResearchEvent : IServerEvent
	{
		public static event OnUnlockResearchEventDelegate On;

		public string type;

		public void Fire()
		{
			if (On != null)
			{
				On(this);
			}
		}

		public delegate void OnUnlockResearchEventDelegate(UnlockResearchEvent e);
	}
}
