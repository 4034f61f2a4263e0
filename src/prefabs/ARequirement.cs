using UnityEngine;

namespace prefabs
{
	/// <summary>
	/// A widget that shows what an upgrade requires: a thing of a type at a level.
	/// </summary>
	public abstract class ARequirement : MonoBehaviour
	{
		public abstract void SetData(string type, int level);
	}
}
