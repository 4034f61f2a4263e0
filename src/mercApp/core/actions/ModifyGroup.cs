namespace mercApp.core.actions
{
	/// <summary>
	/// Sets a field of the player's group: profileText, image or searching ("1" or "0").
	/// </summary>
	public class ModifyGroup : AAction<object>
	{
		public string field;
		public string value;

		public ModifyGroup(string field, string value)
		{
			this.field = field;
			this.value = value;
		}
	}
}
