/*
 * Passes the procedure name Sp_SFD_BlK_280 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0119_SFD_BlK_280 : GaldeZaStoredProcedure
  {
    public sp0119_SFD_BlK_280()
      : base("Sp_SFD_BlK_280", "sp0119_SFD_BlK_280")
    {
    }
  }
}
