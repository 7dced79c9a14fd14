/*
 * Passes the procedure name Sp_SFD_BlE_E115 and its class name to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;

namespace GaldeZa.DI.Script.SpedFiscal
{
  internal class sp0089_SFD_BlE_E115 : GaldeZaStoredProcedure
  {
    public sp0089_SFD_BlE_E115()
      : base("Sp_SFD_BlE_E115", "sp0089_SFD_BlE_E115")
    {
    }
  }
}
