/*
 * Turns the iSAMS reward-and-conduct records for a school and date range into Positive items.
 * _ExtractByDates loads the reward types and the behaviour document from the iSAMS client. It
 * keeps only records whose numeric Type maps to a reward type marked positive, and tags each with
 * that type's category. Latest extraction is reported as unavailable.
 */
using FrogExtractorLibrary.Data.Behaviours;
using FrogExtractorLibrary.Gateways.Behaviour;
using FrogExtractorLibrary.Settings;
using ISAMSExtractorLibrary.Mappers.Behaviour;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ISAMSExtractorLibrary.Gateways.Behaviour
{
 public class PositiveGateway : FrogExtractorLibrary.Gateways.Behaviour.PositiveGateway
 {
  // Incorporates a private static reference to the Singleton
  private static PositiveGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private PositiveGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static PositiveGateway Instance(Controller controller)
  {
   if (instance == null)
   {
    instance = new PositiveGateway(controller);
   }
   return instance;
  }

  // Check definer
  protected override bool _HasByDates()
  {
   // Date-range extraction is the only mode reported as supported for positive behaviour.
   return true;
  }

  // Check definer
  protected override bool _HasLatest()
  {
   return false;
  }

  // Implementation of indivual real extraction ops
  protected override List<Positive> _ExtractByDates(School school, DateTime from, DateTime to)
  {
   List<Positive> items = new List<Positive>();
   Positive item = null;

   Dictionary<int, RewardType> rewardTypes = new Dictionary<int, RewardType>();
   RewardType rewardType = null;
   int typeId = 0;

   // Reward types keyed by numeric id, used below to pick out positive records and supply their
   // category.
   rewardTypes = iSAMSClient.Instance(school).RewardTypes();
   XmlNode xmlNode;
   try
   {
    // Any exception while loading or querying the document is replaced by one exception carrying a
    // configuration message.
    xmlNode = iSAMSClient.Instance(school).LoadBehaviour(from, to).SelectSingleNode("//iSAMS//RewardsAndConduct//Records");

   }
   catch
   {
    throw new Exception("Records not configured in API BaseKey");
   }


   foreach (XmlNode node in xmlNode.SelectNodes("Record"))
   {
    item = new Positive();
    item.Id = node.Attributes["id"].InnerText;
    typeId = 0;
    // A non-numeric Type leaves typeId at 0, so such records are kept only if type 0 exists and is
    // positive.
    int.TryParse(node["Type"].InnerText, out typeId);

    if (rewardTypes.ContainsKey(typeId))
    {
     rewardType = rewardTypes[typeId];
     if (rewardType.Positive == true)
     {
      item = new Positive();
      item.Id = node.Attributes["id"].InnerText;
      item.TeacherIds.Add(node["Teacher"].InnerText);
      item.StudentIds.Add(node["SchoolId"].InnerText);
      // Description is read without a guard here. A record lacking it makes node["Description"]
      // null, and the call throws out of _ExtractByDates.
      item.Description = node["Description"].InnerText;
      item.BehaviourTypes.Add(rewardType.Category);
      DateTime date = DateTime.MinValue;
      // Text with fractional seconds or another layout fails to parse, and the item is stored with
      // DateTime.MinValue.
      DateTime.TryParseExact(node["Date"].InnerText, "yyyy-MM-ddTHH:mm:ss", CultureInfo.CreateSpecificCulture("en-GB"), DateTimeStyles.None, out date);
      item.Date = date;
      items.Add(item);
     }
    }
   }



   return items;
  }
 }
}
