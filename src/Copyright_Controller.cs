using UnityEngine;
using UnityEngine.UI;

public class Copyright_Controller : MonoBehaviour
{
    public Text copyrightText;

    void Start ()
	{
		switch (Status.platform)
		{
			case "windows_mpc_premium":
				copyrightText.text = Localizator.GetText("copyrights_txt_mpc");
				break;
			case "windows_fgp_premium":
				copyrightText.text = Localizator.GetText("copyrights_txt_fgp");
				break;
			case "windows_mrg_premium":
				copyrightText.text = Localizator.GetText("copyrights_txt_mrg");
				break;
			// Any other value, including null, lands here.
			default:
				copyrightText.enabled = false;
				break;
		}
	}
}
