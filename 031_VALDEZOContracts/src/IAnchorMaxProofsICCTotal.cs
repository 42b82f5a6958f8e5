/*
 * A read-only counterpart of the ICC maximum proofs, with each slot typed IAnchor and no Beta
 * slot; unlike the EOTA and ETAD totals, none of it is settable. The converter lets property grids
 * expand it.
 */
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IAnchorMaxProofsICCTotal : IProof
    {
        //TENSION

        //Steel
        IAnchor N_p { get; }
        IAnchor N_sa { get; }
        IAnchor N_sc { get; }

        //Concrete
        IAnchor N_cb { get; }
        IAnchor N_sb { get; }
        IAnchor N_sb90 { get; }

        //SHEAR

        //Steel
        IAnchor V_cp { get; }
        IAnchor V_sa { get; }
        IAnchor V_sc { get; }

        //Concrete
        IAnchor V_cb { get; }
        IAnchor V_cb90 { get; }

        IAnchor Vsc_x { get; }
        IAnchor Vsa_x { get; }
        IAnchor Vcb_x { get; }
        IAnchor Vcb_x1 { get; }
        IAnchor Vcp_x { get; }

        IAnchor NsaNsc_VsaVsc_VsaxVscxInteraction { get; }
        IAnchor Nnc_Vncy_VncxInteraction { get; }
    }
}
