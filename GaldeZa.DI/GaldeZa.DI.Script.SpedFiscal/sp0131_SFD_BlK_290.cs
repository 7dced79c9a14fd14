/*
 * Passes the procedure name Sp_SFD_BlK_290 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0131_SFD_BlK_290 : GaldeZaStoredProcedure
  {
    public sp0131_SFD_BlK_290()
      : base("Sp_SFD_BlK_290", "sp0131_SFD_BlK_290")
    {
    }

  }
}
