/*
 * Passes the procedure name Sp_SFD_BlK_300 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0132_SFD_BlK_300 : GaldeZaStoredProcedure
  {
    public sp0132_SFD_BlK_300()
      : base("Sp_SFD_BlK_300", "sp0132_SFD_BlK_300")
    {
    }

  }
}
