/*
 * Provides the shared iSAMS staff photos gateway, which hands its controller to the base class and
 * reports staff photos as unavailable.
 */
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Users.Photos
{
    class StaffGateway : FrogExtractorLibrary.Gateways.Users.Photos.StaffGateway
    {
        private static StaffGateway instance;

        private StaffGateway(Controller controller) : base(controller)
        {
        }

        /// <summary>
        /// Only the first call creates the instance; controllers passed later are ignored.
        /// </summary>
        public static StaffGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new StaffGateway(controller);
            }
            return instance;
        }

        protected override bool _Has()
        {
            return false;
        }
    }
}
