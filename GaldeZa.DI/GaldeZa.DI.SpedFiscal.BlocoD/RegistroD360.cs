/*
 * Declares the D360 record with PIS and COFINS total fields and a settable child list; the
 * constructor only passes the register code to the base.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using System.Collections.Generic;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroD360 : Registro, IRegistroMovimentoPai
    {
        private readonly Numerico _valorTotalPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorTotalCofins = new Numerico("VL_COFINS", 18, false, false, 2);

        public RegistroD360() : base("D360") {}

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
