/*
 * Supplies the detentions gateway as one lazily created shared instance, and _Has reports false.
 * It does no extraction of its own.
 */
using FrogExtractorLibrary.Data.Behaviours;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Behaviour
{
    public class DetentionsGateway : FrogExtractorLibrary.Gateways.Behaviour.DetentionsGateway
    {
        // singleton - start
        private static DetentionsGateway instance;
        private Controller controller;

        private DetentionsGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// The first call fixes the stored controller. Later calls return that same object and
        /// ignore the controller they pass in.
        /// </summary>
        public static DetentionsGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new DetentionsGateway(controller);
            }

            return instance;
        }
        // singleton - end
        protected override bool _Has()
        {
            return false;

        }
    }
}
