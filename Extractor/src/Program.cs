/*
 * Entry point that runs the extract through the ISAMS library's controller, ignoring arguments.
 */
using FrogExtractorLibrary;
using ISAMSExtractorLibrary;

namespace Extractor
{
    public class Program
    {
        public static void Main(string[] args)
        {
            ISAMSExtractorLibrary.Controller.Instance.RunExtract();
        }
    }
}
