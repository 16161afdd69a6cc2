/*
 * Builds parent-to-child links from a school's OldExtract document. Each DtParents row goes
 * through RelFactory, which drops rows without parental responsibility. It turns each remaining
 * row into a Parents link holding the row id, parent id and child id, all stripped of school
 * prefixes, plus a relationship type. Links are merged by row id, and every availability check
 * here returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrogExtractorLibrary.Settings;
using System.Xml;
using FrogExtractorLibrary.Data.Users.Relationships;


namespace ISAMSExtractorLibrary.Gateways.Users.Relationships
{
    public class ParentsGateway : FrogExtractorLibrary.Gateways.Users.Relationships.ParentsGateway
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

        protected override bool _Has()
        {
            return false;
        }

        protected override List<Parents> _Extract(School school)
        {
            // Reads the same OldExtract document as the parent gateway, so both work from the same
            // DtParents rows.
            XmlDocument doc = iSAMSClient.Instance(school).OldExtract(school);

            Dictionary<String, Parents> parents = new Dictionary<string, Parents>();
            Parents parent = null;

            foreach (XmlNode node in doc.SelectNodes("//DtParents"))
            {
                parent = this.RelFactory(node, school);

                if (parent != null)
                {
                    // Links are keyed by the row's id, so a parent with several children keeps a
                    // link to each.
                    if (!parents.ContainsKey(parent.Id))
                    {
                        parents.Add(parent.Id, parent);
                    }
                }

            }

            return parents.Values.ToList();
        }

        private Parents RelFactory(XmlNode node, School school)
        {
            // Rows whose Responsibility is "f", in either case, yield null and are skipped by the
            // caller.
            if (node["Responsibility"].InnerText.ToLower() == "f")
            {
                return null;
            }


            Parents data = new Parents();

            // ID, ContactID and StudentID each lose every occurrence of the school prefix, then of
            // "0000/0000/"; for example, with LACode 123 and SchoolCode 4567, StudentID
            // "123/4567/55" becomes "55". A missing element throws out of the extract.
            String prefix = school.LACode + "/" + school.SchoolCode + "/";

            data.Id = node["ID"].InnerText.Replace(prefix, "");
            data.Id = data.Id.Replace("0000/0000/", "");

            data.ParentId = node["ContactID"].InnerText.Replace(prefix, "");
            data.ParentId = data.ParentId.Replace("0000/0000/", "");

            data.ChildId = node["StudentID"].InnerText.Replace(prefix, "");
            data.ChildId = data.ChildId.Replace("0000/0000/", "");

            // Always true, because rows without responsibility were already dropped.
            data.ParentalResponsibililty = true;

            // Matching is on the whole lower-cased text, so "Mother" maps to MOTHER, but "Step
            // Mother" or "Guardian" falls to UNKNOWN; only the exact phrase "stepfather and
            // mother" gives STEP_PARENT.
            switch (node["Relationship"].InnerText.ToLower())
            {
                case "father":
                    data.RelationshipType = RelationshipType.FATHER;
                    break;
                case "mother":
                    data.RelationshipType = RelationshipType.MOTHER;
                    break;
                case "stepfather and mother":
                    data.RelationshipType = RelationshipType.STEP_PARENT;
                    break;
                case "parents":
                    data.RelationshipType = RelationshipType.PARENTS;
                    break;
                default:
                    data.RelationshipType = RelationshipType.UNKNOWN;
                    break;
            }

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
