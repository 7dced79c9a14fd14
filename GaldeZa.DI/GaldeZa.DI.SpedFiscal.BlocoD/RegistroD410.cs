/*
 * Declares the D410 record for a daily summary of documents. Its fields are model, series,
 * sub-series, first and last document numbers, date, CST, CFOP, operation, discount, service, ICMS
 * base and ICMS values, plus a settable child list. The constructor only passes the register code
 * to the base.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroD410 : Registro, IRegistroMovimentoPai
    {
        private readonly Alpha _codModeloDocFiscal = new Alpha("COD_MOD", 2, false, false, null);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false, null);
        private readonly Alpha _sub = new Alpha("SUB", 3, false, false, null);
        private readonly Numerico _primeiroDoc = new Numerico("NUM_DOC_INI", 6, true, false, 0);
        private readonly Numerico _ultimoDoc = new Numerico("NUM_DOC_FIN", 6, true, false, 0);
        private readonly NumericoData _data = new NumericoData("DT_DOC", true);
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        /// <summary>
        /// Unlike CST_ICMS, the CFOP code is built with its third argument true, as is VL_SERV
        /// among the values.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _valorServico = new Numerico("VL_SERV", 18, true, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);

        public RegistroD410() : base("D410") {}

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
