using FrogExtractorLibrary.Data.Assessment;
using FrogExtractorLibrary.Gateways.Assessment;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Assessment
{
 /// <summary>
 /// Declares assessment aspects unsupported for this source.
 /// </summary>
 public class AspectsGateway : FrogExtractorLibrary.Gateways.Assessment.AspectsGateway
 {
  // Incorporates a private static reference to the Singleton
  private static AspectsGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private AspectsGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static AspectsGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new AspectsGateway(controller);
   }
   return instance;
  }


  protected override bool _Has()
  {
   return false;
  }

 }
}
