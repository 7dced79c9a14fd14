/*
 * Declares the D180 parent record for multimodal document data. It holds a sequence number,
 * emitter and taker identification (tax id, state, state registration and municipality), and the
 * model, series, subseries, number, date and value of the document. A settable RegistroFilhos list
 * carries its children.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD180 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// Sequence number and emitter indicator are single-digit fields with zero decimals.
        /// </summary>
        private readonly Numerico _sequencial = new Numerico("NUM_SEQ", 1, true, false, 0);
        private readonly Numerico _indicadorEmitente = new Numerico("IND_EMIT", 1, true, false, 0);

        private readonly NumericoCodigoIdentificacao _cnpjEmitente =
            new NumericoCodigoIdentificacao("CNPJ_EMIT", 14, true);

        /// <summary>
        /// Two-character state fields, declared with both Alpha flags true.
        /// </summary>
        private readonly Alpha _ufEmitente = new Alpha("UF_EMIT", 2, true, true);
        private readonly Alpha _ieEmitente = new Alpha("IE_EMIT", 14, false);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioOrig =
            new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);

        private readonly NumericoCodigoIdentificacao _cnpjParticipante =
            new NumericoCodigoIdentificacao("CNPJ_CPF_TOM", 14, true);

        private readonly Alpha _ufParticipante = new Alpha("UF_TOM", 2, true, true);
        private readonly Alpha _ieParticipante = new Alpha("IE_TOM", 14, false);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioDest =
            new NumericoCodigoIdentificacao("COD_MUN_DEST", 7, true);

        /// <summary>
        /// Model code kept as Alpha of 2 characters rather than as a number.
        /// </summary>
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4, false);
        private readonly Alpha _subSerie = new Alpha("SUB", 3, false);
        /// <summary>
        /// Document number of up to 9 digits with no decimals.
        /// </summary>
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        /// <summary>
        /// The date uses its own NumericoData field type.
        /// </summary>
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        /// <summary>
        /// Document value, unlike the other amounts in this block, states two decimals explicitly.
        /// </summary>
        private readonly Numerico _valorDocumento = new Numerico("VL_DOC", 18, true, false, 2);

        public RegistroD180() : base("D180")
        {
        }

        /// <summary>
        /// Null until assigned from outside.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
