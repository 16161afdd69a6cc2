/*
 * Provides the shared iSAMS student photos gateway, which passes its controller to the base
 * constructor and reports student photos as unavailable.
 */
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Users.Photos
{
    class StudentsGateway : FrogExtractorLibrary.Gateways.Users.Photos.StudentsGateway
    {
        private static StudentsGateway instance;

        private StudentsGateway(Controller controller) : base(controller)
        {
        }

        /// <summary>
        /// The first call fixes the instance; controllers passed later are ignored.
        /// </summary>
        public static StudentsGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new StudentsGateway(controller);
            }
            return instance;
        }

        protected override bool _Has()
        {
            return false;
        }
    }
}
