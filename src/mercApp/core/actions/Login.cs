namespace mercApp.core.actions
{
	/// <summary>
	/// The first request: the answer holds all models.
	/// </summary>
	public class Login : AAction<object>
	{
	}
}
