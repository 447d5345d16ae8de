using TMPro;
using UnityEngine.UI;

/// <summary>
/// Represents a simple button with a label
/// </summary>
public class LabelButton : Button
{
	public TextMeshProUGUI Label;

	public string Text
	{
		get { return Label.text; }
		set { Label.text = value; }
	}
}
