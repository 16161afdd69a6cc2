/*
 * Derives the registration groups (forms) from the current pupils. Each distinct Form text becomes
 * one Registration whose Id, Name and Code all equal that text. A dictionary keyed by form drops
 * repeats, and its values form the returned list. The gateway is one lazily created shared
 * instance, and _Has reports true.
 */
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using FrogExtractorLibrary.Data.Groups;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups
{
	public class RegistrationGateway : FrogExtractorLibrary.Gateways.Groups.RegistrationGateway
	{
        // singleton - start
        private static RegistrationGateway instance;
        private Controller controller;

        private RegistrationGateway(Controller controller)
        {
            this.controller = controller;
        }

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
			var results = new Dictionary<string, Registration>();
			var result = new Registration();
			
			var form = string.Empty;
			
			
			// The CurrentPupils node must exist, or SelectNodes throws on a null root outside the
			// try.
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/PupilManager/CurrentPupils");
			
			foreach (XmlNode xmlPupil in root.SelectNodes("Pupil"))
			{
                try
                {
                    // A pupil without a Form child throws on InnerText, and the empty catch skips
                    // that pupil.
                    form = xmlPupil.SelectSingleNode("Form").InnerText;

                    // For example, pupils with forms 7A, 7A and 7B give two groups, 7A and 7B; the
                    // second 7A is skipped here.
                    if (!results.ContainsKey(form))
                    {
                        result = new Registration();
                        result.Id = form;
                        result.Name = form;
				        result.Code = form;
				
				        results.Add(form, result);
                    }
                }
				catch {}
			}

			return results.Values.ToList();
		}
	}
}
