/*
 * Gives out one shared address gateway built from the first Controller passed in, and its _Has
 * override always answers false.
 */
using FrogExtractorLibrary.Settings;
using FrogExtractorLibrary.Data;

using FrogExtractorLibrary.Data.Users;
using FrogExtractorLibrary.Data.Users.Relationships;
using FrogExtractorLibrary.Gateways.Users.Relationships;

namespace ISAMSExtractorLibrary.Gateways
{
    public class AddressGateway : FrogExtractorLibrary.Gateways.AddressGateway
    {
        private static AddressGateway instance;

        private Controller controller;

        #region "Instantiation"
        private AddressGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Later calls return the stored object and ignore their controller argument, so the first
        /// call's controller is the one kept.
        /// </summary>
        public static AddressGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new AddressGateway(controller);
            }

            return instance;
        }
        #endregion

        /// <summary>
        /// Returns a constant false without reading the controller.
        /// </summary>
        protected override bool _Has()
        {
            return false;
        }
    }
}
