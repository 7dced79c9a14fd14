/*
 * Writes E360 lines for ICMS adjustments: it takes the store's ICMS summary and writes one line
 * for each adjustment whose PeriodoApuracao equals the summary's period. PER_REF comes from each
 * adjustment's DataDocumento, and VL_ICMS_REC comes from the summary's ValorImpostoRecolher, so
 * that amount repeats on every line. The field objects are created once and overwritten before
 * each line is written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.@base;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE360 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Source of both the ICMS summary and the adjustment list, read again on every Append
        /// call.
        /// </summary>
        private readonly IStoreSef _storeSef;

        /// <summary>
        /// Each field instance is reused for every line, so Append must assign every field inside
        /// the loop; otherwise an earlier adjustment's value would carry over to later lines.
        /// </summary>
        private readonly Alpha _ufObrigacoesRecolherIcms = new Alpha("UF_OR", 2);
        private readonly Numerico _codigoObrigacoesRecolherIcms = new Numerico("COD_OR", 3, isMandatory: true, isFixed: false);
        private readonly NumericoPeriodo _periodoFiscalReferencia = new NumericoPeriodo("PER_REF", isMandatory: true);
        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 4);
        private readonly Numerico _valorObrigacoesRecolherIcms = new Numerico("VL_ICMS_REC", 1);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VCTO", isMandatory: true);
        private readonly Alpha _numeroProcesso = new Alpha("IND_PROC", 30);
        private readonly Numerico _indicadorProcesso = new Numerico("IND_PROC", 1, true);
        private readonly Alpha _descricaoProcesso = new Alpha("DESCR_PROC", 60);
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9);

        /// <summary>
        /// Fields are registered during construction, so the record has all its columns before any
        /// line is written.
        /// </summary>
        public RegistroE360(IStoreSef storeSef) : base("E360")
        {
            _storeSef = storeSef;
            AddField();
        }

        /// <summary>
        /// The order of these calls fixes the order in which the fields are added to the record.
        /// </summary>
        private void AddField()
        {
            AddField(_ufObrigacoesRecolherIcms);
            AddField(_codigoObrigacoesRecolherIcms);
            AddField(_periodoFiscalReferencia);
            AddField(_codigoReceita);
            AddField(_valorObrigacoesRecolherIcms);
            AddField(_dataVencimento);
            AddField(_numeroProcesso);
            AddField(_indicadorProcesso);
            AddField(_descricaoProcesso);
            AddField(_codigoInformacaoObservacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The ICMS summary is read once per call; its period selects the adjustments and its
            // amount is copied onto each line.
            var ajusteApuracaoMovimento = _storeSef.ResumoApuracaoIcms;

            // Only adjustments of the summary's period pass: with periods A, A and B against a
            // summary in period A, two lines are written, and with no match nothing is written.
            foreach (var ajuste in _storeSef.AjusteApuracaoIcms.Where(c => c.PeriodoApuracao == ajusteApuracaoMovimento.PeriodoApuracao))
            {
                #region TESTE
                _ufObrigacoesRecolherIcms.Value = "PE";
                _codigoObrigacoesRecolherIcms.Value = "800";
                _periodoFiscalReferencia.Value = ajuste.DataDocumento;
                _codigoReceita.Value = string.Empty;
                _valorObrigacoesRecolherIcms.Value = ajusteApuracaoMovimento.ValorImpostoRecolher;
                _dataVencimento.Value = null;
                _numeroProcesso.Value = string.Empty;
                _indicadorProcesso.Value = string.Empty;
                _descricaoProcesso.Value = string.Empty;
                _codigoInformacaoObservacao.Value = string.Empty;
                AppendLine(stringBuilder);
                #endregion
            }
        }
    }
}
