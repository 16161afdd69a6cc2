/*
 * Supplies the gateway for other group memberships as one lazily created shared instance whose
 * _Has reports false. It defines no extraction.
 */
using FrogExtractorLibrary.Data.Groups.Members;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups.Members
{
	public class OtherGateway : FrogExtractorLibrary.Gateways.Groups.Members.OtherGateway
	{
        // singleton - start
        private static OtherGateway instance;
        private Controller controller;

        private OtherGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Only the first call creates the object and stores its controller. Later arguments have
        /// no effect.
        /// </summary>
        public static OtherGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new OtherGateway(controller);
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
