/*
 * Gives out one shared attendance gateway whose codes, lessons and registrations accessors return
 * singletons from the Attendance sub-namespace. Each singleton is handed the Controller stored
 * when this gateway was first created.
 */
using FrogExtractorLibrary.Settings;
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Gateways.Users;
using FrogExtractorLibrary.Gateways.Attendance;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using FrogExtractorLibrary;

namespace ISAMSExtractorLibrary.Gateways
{
    public class AttendanceGateway : FrogExtractorLibrary.Gateways.AttendanceGateway
    {
        private static AttendanceGateway instance;

        private Controller controller;

        #region "Instantiation"

        private AttendanceGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Only the first call builds the object; later calls ignore their controller and return
        /// the stored instance.
        /// </summary>
        public static AttendanceGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new AttendanceGateway(controller);
            }
            return instance;
        }

        #endregion

        /// <summary>
        /// Forwards the stored controller to the codes gateway's own Instance method.
        /// </summary>
        public override CodesGateway Codes()
        {
            return Attendance.CodesGateway.Instance(controller);
        }

        public override LessonsGateway Lessons()
        {
            return Attendance.LessonsGateway.Instance(controller);
        }

        public override RegistrationsGateway Registrations()
        {
            return Attendance.RegistrationsGateway.Instance(controller);
        }
    }
}
