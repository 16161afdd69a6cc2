/*
 * Gives out one shared admin gateway and hands out the academic-years gateway, passing along the
 * Controller stored by the first Instance call.
 */
using FrogExtractorLibrary.Settings;
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Gateways.Users;
using FrogExtractorLibrary.Gateways.Admin;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using FrogExtractorLibrary;

namespace ISAMSExtractorLibrary.Gateways
{
    public class AdminGateway : FrogExtractorLibrary.Gateways.AdminGateway
    {
        private static AdminGateway instance;

        private Controller controller;

        #region "Instantiation"

        private AdminGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Builds the object only while the static field is null; every later call returns that
        /// object unchanged and does not use its controller argument.
        /// </summary>
        public static AdminGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new AdminGateway(controller);
            }
            return instance;
        }

        #endregion

        public override AcademicYearsGateway AcademicYears()
        {
            return Admin.AcademicYearsGateway.Instance(controller);
        }
    }
}
