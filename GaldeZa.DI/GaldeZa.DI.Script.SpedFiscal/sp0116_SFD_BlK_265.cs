/*
 * Passes the procedure name Sp_SFD_BlK_265 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0116_SFD_BlK_265 : GaldeZaStoredProcedure
  {
    public sp0116_SFD_BlK_265()
      : base("Sp_SFD_BlK_265", "sp0116_SFD_BlK_265")
    {
    }

  }
}
