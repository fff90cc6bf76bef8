// Stand-in for the ByteDance.Union (Pangle) ad request description and its builder.
namespace ByteDance.Union
{
    public sealed class AdSlot
    {
        internal int AdCount = 1;
        internal float ExpressViewWidth;
        internal float ExpressViewHeight;

        private AdSlot()
        {
        }

        /// <summary>
        /// Code id, deep link and orientation only matter to a real ad server; they are accepted and dropped.
        /// </summary>
        public sealed class Builder
        {
            private readonly AdSlot _slot = new AdSlot();

            public Builder SetCodeId(string codeId)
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

            public Builder SetOrientation(AdOrientation orientation)
            {
                return this;
            }

            public AdSlot Build()
            {
                return _slot;
            }
        }
    }
}
