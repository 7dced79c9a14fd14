/*
 * Passes the procedure name Sp_SFD_Bl1_1350_1360_1370 and its class name on to
 * GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;

namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp_SFD_Bl1_1350_1360_1370 : GaldeZaStoredProcedure
  {
    public sp_SFD_Bl1_1350_1360_1370() : base("Sp_SFD_Bl1_1350_1360_1370", "sp_SFD_Bl1_1350_1360_1370")
    {
    }
  }
}
