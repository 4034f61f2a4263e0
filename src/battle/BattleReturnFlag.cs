/*
 * Bit flags for what follows a battle; values combine with bitwise OR.
 */
using UnityEngine;

namespace battle
{
	[System.FlagsAttribute]
	public enum BattleReturnFlag
	{
		NONE = 0,
		RETURN_TO_MAP = 1,
		OPEN_REPORTS = 2,
	}
}
