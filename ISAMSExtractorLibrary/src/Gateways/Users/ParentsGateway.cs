/*
 * Turns a school's OldExtract document into parent records. Each DtParents row goes through
 * ParentFactory, which drops rows marked without parental responsibility, and the rest are merged
 * by their cleaned contact id. The relationships sub-gateway reads parent-to-child links from the
 * same rows. Every availability check in this class returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrogExtractorLibrary.Data.Users;
using FrogExtractorLibrary.Settings;
using System.Xml;

namespace ISAMSExtractorLibrary.Gateways.Users
{
    public class ParentsGateway : FrogExtractorLibrary.Gateways.Users.ParentsGateway
    {
        private static ParentsGateway instance;
        private Controller controller;

        private ParentsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static ParentsGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new ParentsGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Users.Relationships.ParentsGateway Relationships()
        {
            return ISAMSExtractorLibrary.Gateways.Users.Relationships.ParentsGateway.Instance(controller);
        }

        protected override bool _Has()
        {
            return false;
        }

        protected override List<Parent> _ExtractParents(School school)
        {
            // OldExtract supplies the document here, not the Doc read by the room, subject, staff
            // and student gateways.
            XmlDocument doc = iSAMSClient.Instance(school).OldExtract(school);

            Dictionary<String, Parent> parents = new Dictionary<string, Parent>();
            Parent parent = null;

            // The // path finds DtParents rows at any depth.
            foreach (XmlNode node in doc.SelectNodes("//DtParents"))
            {
                parent = this.ParentFactory(node, school);

                if(parent!=null)
                {
                    // A contact that appears on several rows is kept once, taken from its first
                    // row.
                    if (!parents.ContainsKey(parent.Id))
                    {
                        parents.Add(parent.Id, parent);
                    }
                }

            }

            return parents.Values.ToList();
        }

        private Parent ParentFactory(XmlNode node, School school)
        {
            // A Responsibility of "f" or "F" drops the row; any other value, including an empty
            // one, keeps it.
            if (node["Responsibility"].InnerText.ToLower() == "f")
            {
                return null;
            }

            Parent data = new Parent();

            // Replace strips every occurrence of the school prefix and then of the fixed
            // "0000/0000/" text; with LACode 123 and SchoolCode 4567, ContactID "123/4567/89"
            // becomes "89".
            String prefix = school.LACode + "/" + school.SchoolCode + "/";

            data.Id = node["ContactID"].InnerText.Replace(prefix, "");
            data.Id = data.Id.Replace("0000/0000/", "");
            // Forename and Surname fill both the legal and the chosen names; any missing element
            // throws out of the extract.
            data.Title = node["Title"].InnerText;
            data.LegalForename = node["Forename"].InnerText;
            data.ChosenForename = node["Forename"].InnerText;
            data.LegalSurname = node["Surname"].InnerText;
            data.ChosenSurname = node["Surname"].InnerText;
            data.WorkEmail = node["WorkEmail"].InnerText;
            data.HomeEmail = node["HomeEmail"].InnerText;

            return data;
        }

        protected override bool _HasPreAdmin()
        {
            return false;
        }

        protected override bool _HasDualReg()
        {
            return false;
        }

        protected override bool _HasGuest()
        {
            return false;
        }
    }
}
