// Stand-in for the ByteDance.Union (Pangle) ad request description and its builder.
namespace ByteDance.Union
{
    public sealed class AdSlot
    {
        internal string CodeId;
        internal int AdCount = 1;
        internal float ExpressViewWidth;
        internal float ExpressViewHeight;
        internal string RewardName;
        internal int RewardAmount;

        private AdSlot()
        {
        }

        /// <summary>
        /// Image size, deep link, native type and orientation only matter to a real ad server; they are accepted
        /// and dropped.
        /// </summary>
        public sealed class Builder
        {
            private readonly AdSlot _slot = new AdSlot();

            public Builder SetCodeId(string codeId)
            {
                _slot.CodeId = codeId;
                return this;
            }

            public Builder SetImageAcceptedSize(int width, int height)
            {
                return this;
            }

            public Builder SetExpressViewAcceptedSize(float width, float height)
            {
                _slot.ExpressViewWidth = width;
                _slot.ExpressViewHeight = height;
                return this;
            }

            public Builder SetSupportDeepLink(bool support)
            {
                return this;
            }

            public Builder SetAdCount(int count)
            {
                _slot.AdCount = count;
                return this;
            }

            public Builder SetNativeAdType(AdSlotType type)
            {
                return this;
            }

            public Builder SetOrientation(AdOrientation orientation)
            {
                return this;
            }

            public Builder SetRewardName(string name)
            {
                _slot.RewardName = name;
                return this;
            }

            public Builder SetRewardAmount(int amount)
            {
                _slot.RewardAmount = amount;
                return this;
            }

            public AdSlot Build()
            {
                return _slot;
            }
        }
    }
}
