/*
 * Passes Sp_SFD_BlB_001 and the class name sp0130_SFD_BLB to GaldeZaStoredProcedure.
 */
using GaldeZa.DI.Script;

namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0130_SFD_BLB : GaldeZaStoredProcedure
  {
    public sp0130_SFD_BLB()
      : base("Sp_SFD_BlB_001", "sp0130_SFD_BLB")
    {
    }
  }
}
