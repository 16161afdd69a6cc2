using FrogExtractorLibrary;
using ISAMSExtractorLibrary;

namespace Extractor
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // The shared instance must convert to the Frog controller, or this cast throws.
            var frog = (FrogExtractorLibrary.Controller)ISAMSExtractorLibrary.Controller.Instance;



               frog.RunExtract();
    
        }
    }
}
