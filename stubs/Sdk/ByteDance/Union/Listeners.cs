// Stand-in for the ByteDance.Union (Pangle) listener interfaces that src/ByteDance/Union/AdEvent.cs does not carry.
namespace ByteDance.Union
{
    public interface IExpressAdInteractionListener
    {
        void OnAdClicked(ExpressAd ad);

        void OnAdShow(ExpressAd ad);

        void OnAdViewRenderSucc(ExpressAd ad, float width, float height);

        void OnAdViewRenderError(ExpressAd ad, int code, string message);

        void OnAdClose(ExpressAd ad);
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);

        void OnRewardVideoAdLoad(RewardVideoAd ad);

        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();

        void OnAdVideoBarClick();

        void OnAdClose();

        void OnVideoComplete();

        void OnVideoError();

        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }
}
