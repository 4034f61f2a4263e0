public class FullscreenWindow : Window
{
}
