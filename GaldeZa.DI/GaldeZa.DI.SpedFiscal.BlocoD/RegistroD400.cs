/*
 * Declares the D400 record. Its fields are participant, model, situation code, series, sub-series,
 * number, document date, document and discount values, service, ICMS, ICMS ST, PIS, COFINS and
 * account code, plus a settable child list. The constructor only passes the register code to the
 * base.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroD400 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// COD_PART and COD_MOD are the only fields here built with the fourth Alpha argument set
        /// to true.
        /// </summary>
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true, null);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _codigoSituacao = new NumericoCodigoIdentificacao("COD_SIT", 2, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false, false, null);
        private readonly Alpha _sbuSerie = new Alpha("SUB", 3, false, false, null);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 18, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 18, false, false, 2);
        private readonly Numerico _valorServico = new Numerico("VL_SERV", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 30, false, false, null);

        public RegistroD400() : base("D400") {}

        /// <summary>
        /// Holds the child records for this parent; nothing in this class fills it, so the caller
        /// assigns it.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
