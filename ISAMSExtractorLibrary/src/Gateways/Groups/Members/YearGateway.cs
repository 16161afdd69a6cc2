/*
 * Builds year membership rows from the school's current pupils. Each Pupil element yields one Year
 * pairing its NCYear text, as the group id, with its SchoolId text, as the user id. The gateway is
 * one lazily created shared instance, and _Has reports true.
 */
using FrogExtractorLibrary.Data.Groups.Members;
using System.Xml;
using System.Collections.Generic;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups.Members
{
	public class YearGateway : FrogExtractorLibrary.Gateways.Groups.Members.YearGateway
	{
        // singleton - start
        private static YearGateway instance;
        private Controller controller;

        private YearGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static YearGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new YearGateway(controller);
            }

            return instance;
        }
        // singleton - end
		
		
		protected override bool _Has()
		{
			return true;
			
		}


		protected override List<Year> _Extract(School school)
		{
			var results = new List<Year>();
			var result = new Year();
			
			var year = string.Empty;
			var student = string.Empty;
			
			// The CurrentPupils node must exist, or root is null and SelectNodes throws outside
			// the try.
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/PupilManager/CurrentPupils");
			
			foreach (XmlNode xmlPupil in root.SelectNodes("Pupil"))
			{
				// A pupil without NCYear or SchoolId throws on InnerText, and the empty catch
				// skips only that pupil.
				try
				{
			        // The NCYear text is used unchanged as the group id, the same text the Groups
			        // YearGateway uses as each year group's Id.
			        year = xmlPupil.SelectSingleNode("NCYear").InnerText;
			        student = xmlPupil.SelectSingleNode("SchoolId").InnerText;
                
			        result = new Year();
			        result.GroupId = year;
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
