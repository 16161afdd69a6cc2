/*
 * Turns each SetList element under TeachingManager/SetLists into one Teaching membership row.
 * SetId becomes the group id and SchoolId the user id. The gateway is one lazily created shared
 * instance whose _Has reports true.
 */
using FrogExtractorLibrary.Data.Groups.Members;
using System.Xml;
using System.Collections.Generic;
using FrogExtractorLibrary.Extractor;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups.Members
{
	public class TeachingGateway : FrogExtractorLibrary.Gateways.Groups.Members.TeachingGateway
	{
        // singleton - start
        private static TeachingGateway instance;
        private Controller controller;

        private TeachingGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static TeachingGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new TeachingGateway(controller);
            }

            return instance;
        }
        // singleton - end

		protected override bool _Has()
		{
			return true;

		}


		protected override List<Teaching> _Extract(School school)
		{
			var results = new List<Teaching>();
			var result = new Teaching();
			
			// The SetLists node must exist. If it is absent, root is null and the SelectNodes call
			// throws outside the try.
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/TeachingManager/SetLists");
			
			foreach (XmlNode xmlSetList in root.SelectNodes("SetList"))
			{
				result = new Teaching();
                // The element indexer returns null when a SetId or SchoolId child is missing, so
                // InnerText throws. The empty catch drops that entry and goes on to the next
                // SetList.
                try {
				result.GroupId = xmlSetList["SetId"].InnerText;
				result.UserId = xmlSetList["SchoolId"].InnerText;
			    results.Add (result);
                }
				catch
				{
				}
			}

			return results;
		}
	}
}
