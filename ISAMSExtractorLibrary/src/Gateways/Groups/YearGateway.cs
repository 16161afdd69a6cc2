/*
 * Derives the year groups from the current pupils. Each distinct NCYear text becomes one Year
 * whose Id, Name and Code all equal that text. A dictionary keyed by that text removes repeats,
 * and its values are returned as a list. The gateway is one lazily created shared instance, and
 * _Has reports true.
 */
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using FrogExtractorLibrary.Data.Groups;
using FrogExtractorLibrary.Extractor;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups
{
	public class YearGateway : FrogExtractorLibrary.Gateways.Groups.YearGateway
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
			var results = new Dictionary<string, Year>();
			var result = new Year();
			
			var year = string.Empty;

			// The CurrentPupils node must exist, or SelectNodes throws on a null root outside the
			// try.
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/PupilManager/CurrentPupils");
			
			foreach (XmlNode xmlPupil in root.SelectNodes("Pupil"))
			{
                try
                {
                    // A pupil without an NCYear child throws on InnerText and is skipped by the
                    // empty catch.
                    year = xmlPupil.SelectSingleNode("NCYear").InnerText;

                    // For example, pupils in NCYear 7, 7 and 8 produce two groups, 7 and 8; the
                    // repeated 7 is ignored here.
                    if (!results.ContainsKey(year))
                    {
                        result = new Year();
                        result.Id = year;
                        result.Name = year;
				        result.Code = year;
				
				        results.Add(year, result);
                    }
                }
				catch {}
			}

			return results.Values.ToList();
        }
    }
}
