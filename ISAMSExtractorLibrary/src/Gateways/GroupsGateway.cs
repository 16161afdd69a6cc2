/*
 * Routes group requests for iSAMS to six sub-gateways: house, members, other, registration,
 * teaching and year. One shared instance holds the controller from its first creation, and each
 * accessor passes that controller to the Instance method of the matching iSAMS sub-gateway.
 */
using ISAMSExtractorLibrary.Gateways.Groups;

namespace ISAMSExtractorLibrary.Gateways
{
    public class GroupsGateway : FrogExtractorLibrary.Gateways.GroupsGateway
    {
        private static GroupsGateway instance;
        private Controller controller;

        private GroupsGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Only the first call creates the instance, so the controller given then is the one every
        /// sub-gateway receives; controllers passed later are ignored.
        /// </summary>
        public static GroupsGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new GroupsGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Groups.HouseGateway House()
        {
            return ISAMSExtractorLibrary.Gateways.Groups.HouseGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Groups.MembersGateway Members()
        {
            return ISAMSExtractorLibrary.Gateways.Groups.MembersGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Groups.OtherGateway Other()
        {
            return ISAMSExtractorLibrary.Gateways.Groups.OtherGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Groups.RegistrationGateway Registration()
        {
            return ISAMSExtractorLibrary.Gateways.Groups.RegistrationGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Groups.TeachingGateway Teaching()
        {
            return ISAMSExtractorLibrary.Gateways.Groups.TeachingGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Groups.YearGateway Year()
        {
            return ISAMSExtractorLibrary.Gateways.Groups.YearGateway.Instance(controller);
        }
    }
}
