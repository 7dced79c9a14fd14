/*
 * Declares the D370 record with origin municipality, service total, ticket count, ICMS base and
 * ICMS fields, plus a settable child list. The constructor only passes the register code to the
 * base and sets no field values.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroD370 : Registro, IRegistroMovimentoPai
    {
        private readonly NumericoCodigoIdentificacao _codigoMunicipioOrig =
            new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);

        private readonly Numerico _valorTotalServico = new Numerico("VL_SERV", 18, false, false, 2);
        private readonly Numerico _qtdeBilhetes = new Numerico("QTD_BILH", 1, true, false, 0);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _icms = new Numerico("VL_ICMS", 18, false, false, 2);

        public RegistroD370() : base("D370") {}

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
