using FrogExtractorLibrary.Data.Assessment;
using FrogExtractorLibrary.Gateways.Assessment;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Assessment
{
 /// <summary>
 /// Declares assessment result extraction by dates and latest unsupported.
 /// </summary>
 public class ResultsGateway : FrogExtractorLibrary.Gateways.Assessment.ResultsGateway
 {
  // Incorporates a private static reference to the Singleton
  private static ResultsGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private ResultsGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static ResultsGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new ResultsGateway(controller);
   }
   return instance;
  }


  protected override bool _HasByDates()
  {
   return false;
  }

  protected override bool _HasLatest()
  {
   return false;
  }

 }
}
