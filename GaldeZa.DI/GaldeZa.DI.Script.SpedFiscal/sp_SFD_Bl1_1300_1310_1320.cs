/*
 * Passes the procedure name Sp_SFD_Bl1_1300_1310_1320 and its class name on to
 * GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;

namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp_SFD_Bl1_1300_1310_1320 : GaldeZaStoredProcedure
  {
    public sp_SFD_Bl1_1300_1310_1320() : base("Sp_SFD_Bl1_1300_1310_1320", "sp_SFD_Bl1_1300_1310_1320")
    {
    }
  }
}
