/*
 * Keeps one component alive across scenes that, outside the GamePlay scene, answers the Escape key
 * with a localized quit confirmation and quits the application if the player accepts.
 */
using UnityEngine;
using ZaldeTra.Localization;
using EvtaRio.Library;

public class CloseApp : MonoBehaviour {

    #region Private Property

    private bool IsShowCloseInfo;
    private string title;
    private string content;
    private string ok;
    private string cancel;

	#endregion
	
	#region Prvate Function

	private void Start () {
		
		DontDestroyOnLoad( this.gameObject );
	}
	
	private void Update () {
		
		// IsShowCloseInfo blocks a second dialog while one is open; it is cleared only when the
		// player declines.
		if( Input.GetKeyDown( KeyCode.Escape ) && IsShowCloseInfo == false )
		{
			if( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GamePlay")	
			{
				title = LocalizationService.Instance.GetTextByKey( "900000" );//提示
				content = LocalizationService.Instance.GetTextByKey( "910008" );
				ok = LocalizationService.Instance.GetTextByKey( "100086" );//確定
				cancel = LocalizationService.Instance.GetTextByKey( "100087" );//取消
				
				IsShowCloseInfo = true;
				
				// Events 5 and 6 bracket the dialog: 5 is sent as it opens, 6 when the player
				// declines.
				EventCenter.Notify( 5, null );            
				
				SystemTips.Instance.ShowCheckBox( title, content, ok, cancel, ( bool yes )=>
				{
					if( yes )
					{
						Application.Quit();
					}
					else
					{
						IsShowCloseInfo = false;
                  EventCenter.Notify( 6, null );
					}

				} );
			}
		}
	}
	#endregion

}
