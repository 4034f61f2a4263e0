using mercApp.models;
using scene.ui;

namespace prefabs
{
	/// <summary>
	/// The pages of a player's profile; user is the player shown.
	/// </summary>
	public class ProfilePages : PageCollection
	{
		public User user;
	}
}
