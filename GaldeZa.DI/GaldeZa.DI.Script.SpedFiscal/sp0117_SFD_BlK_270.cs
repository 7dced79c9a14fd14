/*
 * Passes the procedure name Sp_SFD_BlK_270 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0117_SFD_BlK_270 : GaldeZaStoredProcedure
  {
    public sp0117_SFD_BlK_270()
      : base("Sp_SFD_BlK_270", "sp0117_SFD_BlK_270")
    {
    }

  }
}
