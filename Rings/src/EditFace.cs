/*
 * Shows one avatar choice and sends it as the account's face when picked. SetFace must run first:
 * it activates the object, moves it under the given parent and turns the key into the face number
 * that sets the image and that SetChooseFace later sends.
 */
using UnityEngine;
using UnityEngine.UI;
using GMProtocol.DataType;


public class EditFace : MonoBehaviour
{
    #region Private Variable
    [SerializeField]
    RectTransform ThisRect;
    [SerializeField]
    Image ImageFace;
    ushort FaceType;
    #endregion

    #region Interface method
    //設置Class的方法
    public void SetFace(string key,RectTransform parent)
    {
        gameObject.SetActive (true);
        ThisRect.SetParent (parent,false);
        // The key is compared with each enum member's name. A key matching none leaves FaceType at
        // its last value, which is 0 on a fresh instance.
        if ( key == PlayerFaceType.Default.ToString () )
        {
            FaceType = (ushort)PlayerFaceType.Default;
        }
        else if ( key == PlayerFaceType.Little_orangeTangerine.ToString () )
        {
            FaceType = (ushort)PlayerFaceType.Little_orangeTangerine;
        }
        else if ( key == PlayerFaceType.Mr_Pineapple.ToString () )
        {
            FaceType = (ushort)PlayerFaceType.Mr_Pineapple;
        }
        else if ( key == PlayerFaceType.Mr_Poop.ToString () )
        {
            FaceType = (ushort)PlayerFaceType.Mr_Poop;
        }
        else if ( key == PlayerFaceType.Poozy_Bearizy.ToString () )
        {
            FaceType = (ushort)PlayerFaceType.Poozy_Bearizy;
        }
        SetUsualUseUI.SetFace (ImageFace,FaceType);

    }
    //送出選擇的頭像並關閉面板的方法
    public void SetChooseFace()
    {
        if ( ServerAPI.IsServerConnected () )
        {
            ServerAPI.OnlineChangeFaceType (ClientData.Instance.ClientAccount.SerialNum, FaceType);
            // Closes the object three levels above this one, which after SetFace is the given
            // parent's grandparent.
            ThisRect.parent.parent.parent.gameObject.SetActive (false);
        }
    }
    #endregion
}
