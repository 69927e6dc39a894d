using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shop toggle change.
/// </summary>
public class ShopToggleChange:MonoBehaviour
{

	/// <summary>
	/// Changes the button upgrade.
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeButtonUpgrade (int num)
	{
		// The int is cast to byte, so values outside 0 to 255 wrap.
		Main_menu.upgradebutton = (byte)num;
	}

	/// <summary>
	/// Changes the button shop.
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeButtonShop (int num)
	{
		Main_menu.shopbutton = (byte)num;
	}

	/// <summary>
	/// Changes the button AI.
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeButtonAI (int num)
	{
		// Values 1 to 3 also set the AI label; any other value only changes the stored byte.
		Main.aibutton = (byte)num;
		if (num == 1)
			GameObject.Find ("AI_Text").GetComponent<Text> ().text = "::AI " + Main_menu.PD.GetText (144);
		if (num == 2) {
			GameObject.Find ("AI_Text").GetComponent<Text> ().text = "::AI " + Main_menu.PD.GetText (145);
		}
		if (num == 3) {
			GameObject.Find ("AI_Text").GetComponent<Text> ().text = "::AI " + Main_menu.PD.GetText (146);
		}
	}

	/// <summary>
	/// Changes the button repair.
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeButtonRepair (int num)
	{
		Main.repairbutton = (byte)num;
	}

}
