/*
 * Passes the procedure name Sp_SFD_BlK_275 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0118_SFD_BlK_275 : GaldeZaStoredProcedure
  {
    public sp0118_SFD_BlK_275()
      : base("Sp_SFD_BlK_275", "sp0118_SFD_BlK_275")
    {
    }

  }
}
