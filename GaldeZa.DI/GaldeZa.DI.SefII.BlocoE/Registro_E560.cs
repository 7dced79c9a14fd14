/*
 * Writes E560 lines from the store's IPI assessment adjustments rather than from the movements
 * passed in. The constructor fixes a layout of nine fields: obligation code, reference period,
 * revenue code, amount, due date, document origin indicator, document number, description and
 * observation code. Append emits one line per entry of AjusteApuracaoIpi.
 */
using System.Collections.Generic;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE560 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Alpha _codigoObrigacoesRecolherIpi = new Alpha("COD_OR_IPI", length: 4);
        private readonly Numerico _periodoFiscalReferencia = new Numerico("PER_REF", 6, true);
        private readonly Numerico _codigoReceitaIpi = new Numerico("COD_REC_IPI", 4, true);
        private readonly Numerico _valorObrigacaoRecolherIpi = new Numerico("VL_REC_IPI", length: 2);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VCTO", true);
        private readonly Numerico _indicadorOrigemDocumento = new Numerico("IND_DOC", 1, true);
        private readonly Alpha _numeroDocumentoObrigacoesRecolherIpi = new Alpha("NUM_DOC", length: 25);
        private readonly Alpha _descricaoObrigacoesRecolherIpi = new Alpha("DESCR_AJ", length: 60);
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", length: 9);
        public RegistroE560(IStoreSef storeSef) : base("E560")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField<Alpha>(_codigoObrigacoesRecolherIpi);
            AddField<Numerico>(_periodoFiscalReferencia);
            AddField<Numerico>(_codigoReceitaIpi);
            AddField<Numerico>(_valorObrigacaoRecolherIpi);
            AddField<NumericoData>(_dataVencimento);
            AddField<Numerico>(_indicadorOrigemDocumento);
            AddField<Alpha>(_numeroDocumentoObrigacoesRecolherIpi);
            AddField<Alpha>(_descricaoObrigacoesRecolherIpi);
            AddField<Alpha>(_codigoInformacaoObservacao);
        }

        /// <summary>
        /// The movimentos argument is not read. Lines come only from _storeSef.AjusteApuracaoIpi,
        /// and an empty collection produces no E560 lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (AjusteApuracaoMovimento ajuste in _storeSef.AjusteApuracaoIpi)
            {
                AppendLine(stringBuilder);

            }
        }
    }
}
