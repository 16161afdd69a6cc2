/*
 * Turns the iSAMS behaviour data for a school and date range into Negative items. _ExtractByDates
 * loads the behaviour document once. It first turns each pupil in every detention session into a
 * Detention item through ParseDetentions, ParseDetentionSession and ParseDetention. It then
 * appends the reward-and-conduct records whose reward type is not positive. Only date-range
 * extraction is reported as available.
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
 public class NegativeGateway : FrogExtractorLibrary.Gateways.Behaviour.NegativeGateway
 {
  // Incorporates a private static reference to the Singleton
  private static NegativeGateway instance;
  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private NegativeGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static NegativeGateway Instance(Controller controller)
  {
   if (instance == null)
   {
    instance = new NegativeGateway(controller);
   }
   return instance;
  }

  // Check definer
  protected override bool _HasByDates()
  {
   // Returning true marks date-range extraction as supported, while _HasLatest below returns
   // false.
   return true;
  }

  // Check definer
  protected override bool _HasLatest()
  {
   return false;
  }

  // Implementation of indivual real extraction ops
  protected override List<Negative> _ExtractByDates(School school, DateTime from, DateTime to)
  {
   List<Negative> items = new List<Negative>();
   Negative item = null;
   // One document feeds both the detention sessions and the reward-and-conduct records, so the
   // client is asked once per call.
   XmlDocument document = iSAMSClient.Instance(school).LoadBehaviour(from, to);

   //EXTRACT ALL THE DETENTIONS SESSIONS FIRST
   XmlNode detentionslist = document.SelectSingleNode("/iSAMS/DisciplineManager/DetentionsThisTerm");
   // Detentions come first in the returned list, and matching reward records are appended after
   // them.
   items = ParseDetentions(detentionslist);

   Dictionary<int, RewardType> rewardTypes = new Dictionary<int, RewardType>();
   RewardType rewardType = null;
   int typeId = 0;

   // Reward types keyed by numeric id; each record's Type text is looked up here to decide its
   // polarity and category.
   rewardTypes = iSAMSClient.Instance(school).RewardTypes();

   try
   {
    detentionslist = document.SelectSingleNode("//iSAMS//RewardsAndConduct//Records");
   }
   catch
   {
    throw new Exception("Records not configured in API BaseKey");
   }


   foreach (XmlNode node in detentionslist.SelectNodes("Record"))
   {
    item = new Negative();
    item.Id = node.Attributes["id"].InnerText;
    typeId = 0;
    // If Type is not an integer, typeId stays 0. The record is then kept only when id 0 exists in
    // rewardTypes and is not positive.
    int.TryParse(node["Type"].InnerText, out typeId);

    if (rewardTypes.ContainsKey(typeId))
    {
     rewardType = rewardTypes[typeId];
     if (rewardType.Positive == false)
     {
      item = new Negative();
      item.Id = node.Attributes["id"].InnerText;
      item.TeacherIds.Add(node["Teacher"].InnerText);
      item.StudentIds.Add(node["SchoolId"].InnerText);
      // A missing Description element makes node["Description"] null. The empty catch leaves
      // Description unset instead of dropping the record.
      try
      {
       item.Description = node["Description"].InnerText;
      }
      catch
      {
      }

      item.BehaviourTypes.Add(rewardType.Category);
      DateTime date = DateTime.MinValue;
      // When the text does not match the pattern exactly, TryParseExact leaves date at
      // DateTime.MinValue, which is stored as is.
      DateTime.TryParseExact(node["Date"].InnerText, "yyyy-MM-ddTHH:mm:ss", CultureInfo.CreateSpecificCulture("en-GB"), DateTimeStyles.None, out date);
      item.Date = date;
      items.Add(item);
     }
    }
   }



   return items;
  }

  private List<Negative> ParseDetentions(XmlNode data)
  {
   List<Negative> detentions = new List<Negative>();
   // Any exception ends the loop and returns the detentions gathered so far. For example, a null
   // data when DetentionsThisTerm is absent gives an empty list.
   try
   {
    foreach (XmlNode item in data.SelectNodes("Session"))
    {
     detentions.AddRange(ParseDetentionSession(item));
    }
   }
   catch { }
   return detentions;
  }

  private List<Negative> ParseDetentionSession(XmlNode session_node)
  {
   List<Negative> items = new List<Negative>();
   Negative itm = null;
   foreach (XmlNode item in session_node.SelectNodes("Pupils/Pupil"))
   {
    // Pupils that ParseDetention rejects come back as null and are skipped.
    itm = ParseDetention(session_node, item);
    if (itm != null)
    {
     items.Add(itm);
    }
   }

   return items;
  }

  private Negative ParseDetention(XmlNode session_node, XmlNode pupil_node)
  {
   Negative itm = new Negative();
   // Session id 12 with SchoolId S001 gives 12#S001, so the same pupil in different sessions gets
   // distinct ids.
   itm.Id = session_node.Attributes["id"].InnerText + "#" + pupil_node.SelectSingleNode("SchoolId").InnerText;
   itm.Description = pupil_node.SelectSingleNode("OffenceDescription").InnerText;
   itm.StudentIds.Add(pupil_node.SelectSingleNode("SchoolId").InnerText);
   itm.Activity = session_node.SelectSingleNode("Name").InnerText;
   itm.BehaviourTypes.Add("Detention");
   try
   {
    DateTime date = DateTime.MinValue;

    // The format requires milliseconds. A value without them fails to parse, and Date keeps its
    // default.
    DateTime.TryParseExact(pupil_node.SelectSingleNode("AuthorisedOn").InnerText, "yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.CreateSpecificCulture("en-GB"), DateTimeStyles.None, out date);
    if (date != DateTime.MinValue)
    {
     itm.Date = date;
    }
   }
   catch
   {
    // Reached when AuthorisedOn is missing, because InnerText on a null node throws; this pupil is
    // then left out of the session's results.
    return null;
   }
   return itm;
  }


 }
}
