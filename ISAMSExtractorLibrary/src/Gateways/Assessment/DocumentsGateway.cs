using FrogExtractorLibrary.Data.Assessment;
using FrogExtractorLibrary.Gateways.Assessment;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Assessment
{
 /// <summary>
 /// Declares assessment documents unsupported for this source.
 /// </summary>
 public class DocumentsGateway : FrogExtractorLibrary.Gateways.Assessment.DocumentsGateway
 {
  // Incorporates a private static reference to the Singleton
  private static DocumentsGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private DocumentsGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static DocumentsGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new DocumentsGateway(controller);
   }
   return instance;
  }


  protected override bool _Has()
  {
   return false;
  }

 }
}
