// Stand-in for the ByteDance.Union (Pangle) listener interfaces that src/ByteDance/Union/AdEvent.cs does not carry.
namespace ByteDance.Union
{
    public interface IExpressAdInteractionListener
    {
        void OnAdShow(ExpressAd ad);

        void OnAdViewRenderSucc(ExpressAd ad, float width, float height);
    }
}
