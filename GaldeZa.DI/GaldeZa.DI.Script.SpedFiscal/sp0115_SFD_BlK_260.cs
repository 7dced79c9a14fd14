/*
 * Passes the procedure name Sp_SFD_BlK_260 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;


namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0115_SFD_BlK_260 : GaldeZaStoredProcedure
  {
    public sp0115_SFD_BlK_260()
      : base("Sp_SFD_BlK_260", "sp0115_SFD_BlK_260")
    {
    }

  }
}
