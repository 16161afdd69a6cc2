/*
 * Builds form membership rows from the school's current pupils. Each Pupil element yields one
 * Registration that pairs its Form text, as the group id, with its SchoolId text, as the user id.
 * The gateway is one lazily created shared instance, and _Has reports true.
 */
using FrogExtractorLibrary.Data.Groups.Members;
using System.Xml;
using System.Collections.Generic;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups.Members
{
	public class RegistrationGateway : FrogExtractorLibrary.Gateways.Groups.Members.RegistrationGateway
	{
        // singleton - start
        private static RegistrationGateway instance;
        private Controller controller;

        private RegistrationGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Later calls return the first instance, whatever controller they pass.
        /// </summary>
        public static RegistrationGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new RegistrationGateway(controller);
            }

            return instance;
        }
        // singleton - end
		
		
		protected override bool _Has()
		{
			return true;
			
		}


		protected override List<Registration> _Extract(School school)
		{
			var results = new List<Registration>();
			var result = new Registration();
			
			var form = string.Empty;
			var student = string.Empty;
			
			// The CurrentPupils node must exist. If it is absent, root is null and the SelectNodes
			// call below throws outside the try.
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/PupilManager/CurrentPupils");
			
			foreach (XmlNode xmlPupil in root.SelectNodes("Pupil"))
			{
				// A pupil lacking a Form or SchoolId child makes SelectSingleNode return null, so
				// the InnerText access throws. The empty catch then skips just that pupil and the
				// loop carries on.
				try
				{
			        form = xmlPupil.SelectSingleNode("Form").InnerText;
			        student = xmlPupil.SelectSingleNode("SchoolId").InnerText;
                
			        result = new Registration();
			        result.GroupId = form;
			        result.UserId = student;
			        results.Add(result);
				}
				catch
				{
				}
			}
			
			return results;
		}
	}
}
