/*
 * Supplies the house groups gateway as one lazily created shared instance whose _Has reports
 * false. It does no extraction of its own.
 */
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Groups
{
	public class HouseGateway : FrogExtractorLibrary.Gateways.Groups.HouseGateway
	{
        // singleton - start
        private static HouseGateway instance;
        private Controller controller;

        private HouseGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Later calls return the instance built on the first call, whatever controller they pass.
        /// </summary>
        public static HouseGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new HouseGateway(controller);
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
