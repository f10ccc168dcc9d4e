namespace ArchivalProfiles
{
    using App.TimeStamp.Settings;

    using Cms;

    internal class EmbeddedDataSource : ResponseMatcherBase
    {
        private SignedDataContainer _signedData;

        private SignerId _signerId;

        public EmbeddedDataSource(SignedDataContainer signedData, SignerId signerId)
        {
            this._signedData = signedData;
            this._signerId = signerId;
        }
    }
}
