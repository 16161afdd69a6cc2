/*
 * Reads each Set element under TeachingManager/Sets into a Teaching group. Id comes from its Id
 * attribute, and Code, Name and SubjectId come from child elements. Year is parsed as an integer
 * from YearId, and at most one teacher id is taken from a Teacher child. The gateway is one lazily
 * created shared instance, and _Has reports true.
 */
using System.Xml;
using System.Collections.Generic;
using FrogExtractorLibrary.Data.Groups;
using FrogExtractorLibrary.Extractor;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups
{
	public class TeachingGateway : FrogExtractorLibrary.Gateways.Groups.TeachingGateway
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
			
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/TeachingManager/Sets");
			
			// Nothing here catches errors. A Set missing Id, SetCode, Name, YearId or SubjectId
			// throws, as does a non-numeric YearId, and either ends the whole extraction.
			foreach (XmlNode xmlSet in root.SelectNodes("Set"))
			{
				result = new Teaching();
				
			    result.Id = xmlSet.Attributes["Id"].InnerText;
			    result.Code = xmlSet["SetCode"].InnerText;
			    result.Name = xmlSet["Name"].InnerText;
			    result.Year = int.Parse (xmlSet["YearId"].InnerText);
			    result.SubjectId = xmlSet["SubjectId"].InnerText;
				
				// Teacher is optional. When it is absent, no id is added for that set.
				if (xmlSet["Teacher"] != null)
				{
					result.TeacherIds.Add (xmlSet["Teacher"].InnerText);
				}
			    results.Add(result);
			}
			
			return results;
		}
	}
}
