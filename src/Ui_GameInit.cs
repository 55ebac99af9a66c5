/*
 * Loading screen: ChangeSlider sets the progress fill, which Image clamps to 0 to 1, and Init
 * picks the caption on Loading's CN child from the flag.
 */
using UnityEngine;
using UnityEngine.UI;

internal class Ui_GameInit : AUIBase
{
	[SerializeField]
	private Image slider;

	private Text loadTitle;
	private Text loadText;
	[SerializeField]
	private GameObject Loading;
	// Use this for initialization
	void Awake () {
		
	}

	public void Init(bool CE)
	{

		InternationalizationFit(CE);
	}

	public void ChangeSlider(float value)
	{
		slider.fillAmount = value;
	}

	/// <summary>
	/// 国际化顺应性
	/// </summary>
	private void InternationalizationFit(bool CE)
	{
		if (CE)
		{
            // A CN child under Loading with a Text component must exist.
            Loading.transform.Find("CN").GetComponent<Text>().text = "匹配中";
        }
		else
		{
            Loading.transform.Find("CN").GetComponent<Text>().text = "加载中";
        }
	}
}
