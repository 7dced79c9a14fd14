/*
 * Hands the Sp_LVE_BLE_E100_E105 name pair to TaxOneStoredProcedure; with no access modifier the
 * class is internal to its assembly.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.sp0600_LivroEletronico
{
    //0632
    class sp0632_LVE_BLE_E100_E105 : TaxOneStoredProcedure
    {
        public sp0632_LVE_BLE_E100_E105()
            : base("Sp_LVE_BLE_E100_E105", "Sp_0632_LVE_BLE_E100_E105")
        {
        }
    }
}
