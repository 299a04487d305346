/// <summary>
/// Names the in-game GUI states that InGameGUI switches between.
/// </summary>
public enum InGameGUIPage
{
	Normal,
	Pause,
	Finish,
	Dead
}
