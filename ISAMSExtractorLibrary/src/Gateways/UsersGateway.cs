/*
 * Acts as the shared iSAMS users gateway. It routes parent, staff and student requests to the
 * matching iSAMS sub-gateways, fetching each through its Instance method with the controller kept
 * from this gateway's first creation.
 */
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways
{
    public class UsersGateway : FrogExtractorLibrary.Gateways.UsersGateway
    {
        private static UsersGateway instance;
        private Controller controller;

        private UsersGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// The instance is created once; later calls return it and ignore their controller
        /// argument, so every sub-gateway receives the first controller.
        /// </summary>
        public static UsersGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new UsersGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Users.ParentsGateway Parents()
        {
            return ISAMSExtractorLibrary.Gateways.Users.ParentsGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Users.StaffGateway Staff()
        {
            return ISAMSExtractorLibrary.Gateways.Users.StaffGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Users.StudentsGateway Students()
        {
            return ISAMSExtractorLibrary.Gateways.Users.StudentsGateway.Instance(controller);
        }
    }
}
