// Stand-in for the Unity engine's UI (UnityEngine.UI), which can't run here: the text that Gui_Score sets.
namespace UnityEngine.UI;

public class Text : Component
{
	public string text;
}
