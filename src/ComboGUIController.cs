/// <summary>
/// Shows the given combo count as plain text in its label.
/// </summary>
public class ComboGUIController : GUIController 
{

	public UILabel coinsLabel;
	
	public void setCombo(int combo) 
	{
		coinsLabel.text = combo.ToString();
	}

	
}
