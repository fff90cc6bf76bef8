/// <summary>
/// Action types reported alone through ActionManager.SendAction(actionType), without an operate type.
/// </summary>
public class ACTION
{
    /// <summary>
    /// The diamonds of a collected fish, claimed after an ad (FishItem). The claim is the diamond-fish
    /// draw (ApiService.GetDiamondCount, /user/drawDiamondFish), so it reports that code.
    /// </summary>
    public const int CLIK_FISH_COLLECT_GET_DIAMOND_START = ActionManager.action_diamondFish;
}
