using System;
using System.Collections.Generic;
using System.Linq;
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways
{
    /// <summary>
    /// Supplies only active subjects; the full subject list is reported as unavailable.
    /// </summary>
    public class SubjectsGateway : FrogExtractorLibrary.Gateways.SubjectsGateway
    {
        private static SubjectsGateway instance;
        private Controller controller;

        private SubjectsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static SubjectsGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new SubjectsGateway(controller);
            }
            return instance;
        }

        protected override bool _HasActive()
        {
            return true;
        }

        protected override bool _HasFull()
        {
            return false;
        }

        /// <summary>
        /// Walks every department's subjects and keeps those whose Active element is exactly "1".
        /// </summary>
        protected override List<Subject> _ExtractActive(FrogExtractorLibrary.Settings.School school)
        {
            Dictionary<string, Subject> temp = new Dictionary<string, Subject>();
            Subject data;
            System.Xml.XmlDocument doc = iSAMSClient.Instance(school).Doc;

            foreach (System.Xml.XmlNode node1 in doc.SelectSingleNode("/iSAMS/TeachingManager/Departments").SelectNodes("Department")) {
                foreach (System.Xml.XmlNode node2 in node1.SelectNodes("Subjects/Subject"))
                {
                    // Any other text, including "0" or "true", drops the subject; a missing Active
                    // element throws.
                    if(node2["Active"].InnerText=="1")
                    {
                        data = new Subject();
                        data.Id = node2.Attributes["Id"].InnerText;
                        data.Code = node2["Code"].InnerText;

                        data.Name = node2["Name"].InnerText;
                        // ReportName is optional and, when present, becomes the subject
                        // description.
                        try
                        {
                            data.Description = node2["ReportName"].InnerText;
                        }
                        catch (Exception)
                        {
                        }

                        // Subjects listed under more than one department are kept once, first
                        // department first.
                        if(!temp.ContainsKey(data.Id))
                        {
                            temp.Add(data.Id, data);
                        }
                    }

                }
            }

            return temp.Values.ToList();
        }
    }
}
