using UnityEngine;

/// <summary>
/// One loading overlay (prefab Prefab/UI/Loading) on the canvas: ShowLoading shows it, with its
/// dark back or without, and DestroyLoading removes it.
/// </summary>
public class Loading
{
    public static readonly Loading Instance = new Loading();

    private GameObject LoadingObject;

    public void ShowLoading(bool pIsShowBack)
    {
        if (LoadingObject == null)
        {
            LoadingObject = Object.Instantiate(Resources.Load("Prefab/UI/Loading", typeof(GameObject))) as GameObject;
            GameObject _canvas = GameObject.Find("Canvas");
            if (_canvas != null)
            {
                LoadingObject.transform.SetParent(_canvas.transform, false);
            }
        }
        LoadingObject.transform.GetChild(0).gameObject.SetActive(pIsShowBack);
    }

    public void DestroyLoading()
    {
        if (LoadingObject != null)
        {
            Object.Destroy(LoadingObject);
        }
        LoadingObject = null;
    }
}
