/*
 * Serves as the iSAMS behaviour gateway. One shared instance hands out the detentions, negative
 * and positive sub-gateways, and it gets each one through that sub-gateway's Instance method,
 * passing the controller it stored when it was first created.
 */
namespace ISAMSExtractorLibrary.Gateways
{
    public class BehaviourGateway : FrogExtractorLibrary.Gateways.BehaviourGateway
    {
        private static BehaviourGateway instance;
        private Controller controller;

        private BehaviourGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Creates the shared instance on the first call only; later calls return it unchanged and
        /// ignore the controller they pass.
        /// </summary>
        public static BehaviourGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new BehaviourGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Behaviour.DetentionsGateway Detentions()
        {
            return Behaviour.DetentionsGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Behaviour.NegativeGateway Negative()
        {
            return Behaviour.NegativeGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Behaviour.PositiveGateway Positive()
        {
            return Behaviour.PositiveGateway.Instance(controller);
        }

    }
}
