/*
 * Passes the procedure name Sp_SFD_BlK_215 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0114_SFD_BlK_215 : GaldeZaStoredProcedure
  {
    public sp0114_SFD_BlK_215()
      : base("Sp_SFD_BlK_215", "sp0114_SFD_BlK_215")
    {
    }

  }
}
