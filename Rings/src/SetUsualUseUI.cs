using UnityEngine;
using UnityEngine.UI;
using GMProtocol.DataType;

/// <summary>
/// UI settings that several pages share.
/// </summary>
public class SetUsualUseUI
{
    /// <summary>
    /// Sets the sprite of that PlayerFaceType, from Resources/Image/Face, named as the enum member.
    /// </summary>
    public static Image SetFace(Image pImage, ushort pFaceType)
    {
        pImage.sprite = Resources.Load("Image/Face/" + ((PlayerFaceType)pFaceType).ToString(), typeof(Sprite)) as Sprite;
        return pImage;
    }
}
