/*
 * Passes Sp_LVE_BLC_C550_C555 and Sp_0626_1_LVE_BLC_C550_C555 to the TaxOneStoredProcedure base
 * constructor, adding no other members.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.sp0600_LivroEletronico
{
    public class sp0626_1_LVE_BLC_C550_C555 : TaxOneStoredProcedure
    {
        public sp0626_1_LVE_BLC_C550_C555()
            : base("Sp_LVE_BLC_C550_C555", "Sp_0626_1_LVE_BLC_C550_C555")
        {
        }

    }
}
