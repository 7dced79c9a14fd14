/*
 * Passes the procedure name Sp_SFD_BlK_210 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0113_SFD_BlK_210 : GaldeZaStoredProcedure
  {
    public sp0113_SFD_BlK_210()
      : base("Sp_SFD_BlK_210", "sp0113_SFD_BlK_210")
    {
    }

  }
}
