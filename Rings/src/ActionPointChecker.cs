/*
 * Decides whether the player may start a stage, showing a localized notice and refusing when no
 * action points remain.
 */
using GDEDataType;

public class ActionPointChecker {

    public static bool IsEnough() {
        // A pass status of true lets play go on even at zero points; otherwise zero or fewer
        // points block the stage.
        if (ClientData.Instance.ClientAccount.ActionPoint <= 0 && !ClientData.Instance.GetStagePassStatus()) {

            string t_Title = ZaldeTra.Localization.LocalizationService.Instance.GetTextByKey(101000.ToString());
            string t_Message = ZaldeTra.Localization.LocalizationService.Instance.GetTextByKey(101001.ToString());
            SystemTips.Instance.ShowMessage(t_Title, t_Message, "OK", null);
            return false;
        }
        return true;
    }
}
