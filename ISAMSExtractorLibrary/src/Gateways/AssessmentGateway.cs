/*
 * Gives out one shared assessment gateway whose five accessors each return the matching singleton
 * from the Assessment sub-namespace. Each accessor hands that singleton the Controller stored by
 * the first Instance call.
 */
using FrogExtractorLibrary.Settings;
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Gateways.Users;
using FrogExtractorLibrary.Gateways.Assessment;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using FrogExtractorLibrary;

namespace ISAMSExtractorLibrary.Gateways
{
    public class AssessmentGateway : FrogExtractorLibrary.Gateways.AssessmentGateway
    {
        private static AssessmentGateway instance;

        private Controller controller;

        #region "Instantiation"

        private AssessmentGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Only the first call stores a controller; later calls return the same object whatever
        /// they pass.
        /// </summary>
        public static AssessmentGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new AssessmentGateway(controller);
            }
            return instance;
        }

        #endregion

        /// <summary>
        /// Passes the stored controller to that gateway's own Instance method and creates nothing
        /// here.
        /// </summary>
        public override AspectsGateway Aspects()
        {
            return Assessment.AspectsGateway.Instance(controller);
        }

        /// <summary>
        /// The return type is the base library's groups gateway, written out in full; the object
        /// returned comes from this library's Assessment namespace.
        /// </summary>
        public override FrogExtractorLibrary.Gateways.Assessment.GroupsGateway Groups()
        {
            return Assessment.GroupsGateway.Instance(controller);
        }

        public override ResultsGateway Results()
        {
            return Assessment.ResultsGateway.Instance(controller);
        }

        public override ResultsetsGateway Resultsets()
        {
            return Assessment.ResultsetsGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Assessment.DocumentsGateway Documents()
        {
            return Assessment.DocumentsGateway.Instance(controller);
        }
    }
}
