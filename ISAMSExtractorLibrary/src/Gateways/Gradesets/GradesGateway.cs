/*
 * Supplies the grades gateway as one lazily created shared instance whose _Has reports false. No
 * extraction method is defined here.
 */
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Gradesets
{
    public class GradesGateway : FrogExtractorLibrary.Gateways.Gradesets.GradesGateway
    {
        // singleton - start
        private static GradesGateway instance;
        private Controller controller;

        private GradesGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Whichever controller the first call passes is kept. Every later call gets that same
        /// object back.
        /// </summary>
        public static GradesGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new GradesGateway(controller);
            }

            return instance;
        }
        // singleton - end

        protected override bool _Has()
        {
            return false;

        }
    }
}
