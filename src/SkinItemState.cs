/// <summary>
/// Purchase state of a skin item: not bought, bought, or currently in use.
/// </summary>
public enum SkinItemState
{
	NOT_BOUGHT,
	BOUGHT,
	ACTIVE
}
