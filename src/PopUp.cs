/*
 * Fills an NGUI popup's title and description labels and picks which of its four buttons are
 * shown.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {

	public UILabel titleTxt;
	public UILabel descTxt;
	public UIButton btn1;
	public UIButton btn2;
	public UIButton btn3;
	public UIButton btn4;
	public UITable tab;

	public void SetText(string title, string desc)
	{
		titleTxt.text = title;
		descTxt.text = desc;
	}

	public void SetButtons(bool btn1State, bool btn2State, bool btn3State, bool btn4State)
	{
		NGUITools.SetActive(btn1.gameObject, btn1State);
		NGUITools.SetActive(btn2.gameObject, btn2State);
		NGUITools.SetActive(btn3.gameObject, btn3State);
		NGUITools.SetActive(btn4.gameObject, btn4State);
		// Set after the toggles so the table re-lays out its children on its next update, matching
		// the buttons now shown.
		tab.repositionNow = true;
	}
	
	public void btn1Event()
	{
	}

	public void btn2Event()
	{
	}

	public void btn3Event()
	{
	}

	public void btn4Event()
	{
	}

	/// <summary>
	/// Destroys the whole GameObject this component is attached to.
	/// </summary>
	void DestroyMe()
	{
		Destroy (gameObject);
	}

}
