/*
 * Passes the procedure name Sp_SFD_Bl1_1700 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0133_SFD_Bl1_1700 : GaldeZaStoredProcedure
  {
    public sp0133_SFD_Bl1_1700() : base("Sp_SFD_Bl1_1700", "sp0133_SFD_Bl1_1700")
    {
    }
  }
}
