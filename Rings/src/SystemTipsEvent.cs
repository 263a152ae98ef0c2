using UnityEngine;
using UnityEngine.UI;
using Rings.Audio;

/// <summary>
/// Runs a two-button popup: OK invokes DoTipsEvent with true, Cancel with false, and either button
/// then destroys the popup's GameObject, so each popup answers once.
/// </summary>
public class SystemTipsEvent : MonoBehaviour {

    public RectTransform ThisRectTrans;
    public Text TextTipsTitle;
    public Text TextTipsContent;

    public Text TextOK;
    public Text TextCancel;

    public Button ButtonOK;
    public Button ButtonCancel;

    public TipsEvent DoTipsEvent;


    // Use this for initialization
	void Start () 
	{
        EventTriggerListener.Get(ButtonOK.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonCancel.gameObject).onClick += OnClick;
	}
	
	void OnClick(GameObject Button) 
    {
        AudioController.Instance.PlaySound(SoundName.Button);

        if (Button.Equals(ButtonOK.gameObject))
        {
            // With no callback set, the button only closes the popup.
            if(DoTipsEvent != null)
                DoTipsEvent(true);

            // Destroyed rather than hidden, so a new popup is needed for the next message.
            Destroy(this.gameObject);
        }
        else if (Button.Equals(ButtonCancel.gameObject))
        {
            if(DoTipsEvent != null)
                DoTipsEvent(false);

            Destroy(this.gameObject);
        }
	}

}
