using UnityEngine;

public delegate void TipsEvent(bool IsOK);

/// <summary>
/// Opens a SystemTipsEvent dialog (prefab Prefab/UI/SystemTips) on the canvas: ShowMessage with
/// an OK button only, ShowCheckBox with OK and Cancel.
/// </summary>
public class SystemTips
{
    public static readonly SystemTips Instance = new SystemTips();

    public void ShowMessage(string pTitle, string pContent, string pOK, TipsEvent pTipsEvent)
    {
        SystemTipsEvent _tips = CreateTips(pTitle, pContent, pOK, pTipsEvent);
        _tips.ButtonCancel.gameObject.SetActive(false);
    }

    public void ShowCheckBox(string pTitle, string pContent, string pOK, string pCancel, TipsEvent pTipsEvent)
    {
        SystemTipsEvent _tips = CreateTips(pTitle, pContent, pOK, pTipsEvent);
        _tips.TextCancel.text = pCancel;
        _tips.ButtonCancel.gameObject.SetActive(true);
    }

    private SystemTipsEvent CreateTips(string pTitle, string pContent, string pOK, TipsEvent pTipsEvent)
    {
        GameObject _object = Object.Instantiate(Resources.Load("Prefab/UI/SystemTips", typeof(GameObject))) as GameObject;
        GameObject _canvas = GameObject.Find("Canvas");
        if (_canvas != null)
        {
            _object.transform.SetParent(_canvas.transform, false);
        }
        SystemTipsEvent _tips = _object.GetComponent<SystemTipsEvent>();
        _tips.TextTipsTitle.text = pTitle;
        _tips.TextTipsContent.text = pContent;
        _tips.TextOK.text = pOK;
        _tips.DoTipsEvent = pTipsEvent;
        return _tips;
    }
}
