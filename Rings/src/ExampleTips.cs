/*
 * A test harness that maps keys to popup and loading calls: Q shows a one-button message, R a
 * two-button box, L shows the loading screen and K destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ExampleTips : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Q))
		{
			SystemTips.Instance.ShowMessage("MessageT", "MessageC", "DO OK",new TipsEvent(TipsDo) );
		}

		if (Input.GetKeyDown(KeyCode.R))
		{
			SystemTips.Instance.ShowCheckBox("MessageT", "MessageC", "DO OK", "Nope" , new TipsEvent(TipsDo) );
		}
		
		if (Input.GetKeyDown(KeyCode.L))
		{
			Loading.Instance.ShowLoading(false);
		}

		if (Input.GetKeyDown(KeyCode.K))
		{
			Loading.Instance.DestroyLoading();
		}
	}
	
	/// <summary>
	/// Callback given to both popups; it logs according to the bool it receives.
	/// </summary>
	void TipsDo (bool IsOK = true)
	{
		if (IsOK)
		{
			Debug.Log("OK");
		}
		else
		{
			Debug.Log("Nope");
		}
	}
}
