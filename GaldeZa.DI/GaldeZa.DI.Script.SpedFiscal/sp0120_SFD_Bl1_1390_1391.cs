/*
 * Passes the procedure name Sp_SFD_Bl1_1390_1391 and its class name on to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;

namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0120_SFD_Bl1_1390_1391 : GaldeZaStoredProcedure
  {
    public sp0120_SFD_Bl1_1390_1391()
      : base("Sp_SFD_Bl1_1390_1391", "sp0120_SFD_Bl1_1390_1391")
    {
    }
  }
}
