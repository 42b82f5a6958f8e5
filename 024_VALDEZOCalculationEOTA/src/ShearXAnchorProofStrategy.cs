using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    /// <summary>
    /// The harmonized type object oriented bracket design
    /// introduces this class, which in turn represents the component checks
    /// object
    /// </summary>
    internal class ShearXAnchorProofStrategy
    {
        /// <summary>
        /// The application service (useful to be able to deliver values)
        /// </summary>
        private IApplicationService applicationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShearXAnchorProofStrategy"/> class.
        /// </summary>
        /// <param name="applicationService">The application service.</param>
        public ShearXAnchorProofStrategy(IApplicationService applicationService)
        {
            // Only the service is kept; rail and model are passed per call, so one instance can
            // check several rails.
            this.applicationService = applicationService;
        }

        /// <summary>
        /// Given the input parameter it will calculate all of its values
        /// To do so, it will use the harmonized type object oriented implementation,
        /// therefore call all of its proof variables over the way
        /// </summary>
        /// <param name="rail">The rail.</param>
        /// <param name="model">The model.</param>
        public void Proof(IRail rail, ICalculationModel model)
        {
            // resistance of component without reinforcement
            // eq. (3.17)             VcpX_Core
            // eq. (3.2)              VcX_Core
            // eq. (3.3)              VcX90_Core
            // eq. (3.16)             VscX_Core
            // eq. (3.9)              VsaX_Core

            VcpX_Core vcpx = new VcpX_Core(applicationService);
            // The five shear checks run in this order with the same rail and model, each reading
            // values from the application service. Keep the order if one check uses results stored
            // by an earlier one.
            vcpx.Proof(rail, model);

            VcX_Core vcx = new VcX_Core(applicationService);
            vcx.Proof(rail, model);

            VcX90_Core vcXax = new VcX90_Core(applicationService);
            vcXax.Proof(rail, model);

            VscX_Core vscxCore = new VscX_Core(applicationService);
            vscxCore.Proof(rail, model);

            VsaX_Core vsax = new VsaX_Core(applicationService);
            vsax.Proof(rail, model);
        }
    }
}
