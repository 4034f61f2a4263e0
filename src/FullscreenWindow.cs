/// <summary>
/// A Window that adds no members; only its type sets it apart.
/// </summary>
public class FullscreenWindow : Window
{
}
