namespace mercApp.core.serverEvent
{
	/// <summary>
	/// An event in the server's answer; its name with "Event" is the class.
	/// </summary>
	public interface IServerEvent
	{
		void Fire();
	}
}
