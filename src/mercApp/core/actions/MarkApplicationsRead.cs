/*
 * An action without fields; only its type names the request.
 */
namespace mercApp.core.actions
{
	public class MarkApplicationsRead : AAction<object>
	{
	}
}
