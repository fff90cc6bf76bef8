/// <summary>
/// Operate types reported through ActionManager.SendAction(operateType, actionType).
/// </summary>
public enum ActionEvent
{
    /// <summary>
    /// The daily award's doubling ad (DailyAwardPopups). The daily award is the "shake" strategy
    /// (ApiService.DailyAward, /user/strategy/shake), so it reports the shake operate type.
    /// </summary>
    LoginAds = ActionManager.action_click_shake
}
