/*
 * Passes Sp_LVE_BLE_E350 and Sp_0638_1_LVE_BLE_E350 to the TaxOneStoredProcedure base and declares
 * nothing else.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.sp0600_LivroEletronico
{
    public class sp0638_LVE_BLE_E350 : TaxOneStoredProcedure
    {
        public sp0638_LVE_BLE_E350()
            : base("Sp_LVE_BLE_E350", "Sp_0638_1_LVE_BLE_E350")
        {
        }

    }
}
