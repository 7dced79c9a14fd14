/*
 * Writes one E350 line for each entry in _storeSef.AjusteApuracaoIcms, so an empty collection
 * writes nothing and the movement list is ignored. UF_AJ and DESCR_PROC are always written empty
 * and IND_PROC and IND_AP always null. The code, value, document number, process number and
 * complement code are copied from each adjustment. All nine fields are reassigned on every pass,
 * so no line carries a value left over from the adjustment before it.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;
using System;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE350 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _ufAjusteApuracaoIcms = new Alpha("UF_AJ", 2);
        private readonly Numerico _codigoAjusteApuracaoIcms = new Numerico("COD_AJ", 3, true);
        private readonly Numerico _valorAjusteApuracaoIcms = new Numerico("VL_AJ", 1, false, false, 2);
        private readonly Alpha _numeroDocumentoArrecadacaoEstadual = new Alpha("NUM_DA", 25);
        private readonly Alpha _numeroProcessoVinculadoAjuste = new Alpha("NUM_PROC", 30);
        private readonly NumericoCodigoIdentificacao _indicadorOrigemProcesso = new NumericoCodigoIdentificacao("IND_PROC", 1, true);
        private readonly Alpha _descricaoProcesso = new Alpha("DESCR_PROC", 60);
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9);
        private readonly NumericoCodigoIdentificacao _indicadorApuracao = new NumericoCodigoIdentificacao("IND_AP", 3, true);

        private readonly IStoreSef _storeSef;

        public RegistroE350(IStoreSef storeSef) : base("E350")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_ufAjusteApuracaoIcms);
            AddField(_codigoAjusteApuracaoIcms);
            AddField(_valorAjusteApuracaoIcms);
            AddField(_numeroDocumentoArrecadacaoEstadual);
            AddField(_numeroProcessoVinculadoAjuste);
            AddField(_indicadorOrigemProcesso);
            AddField(_descricaoProcesso);
            AddField(_codigoInformacaoObservacao);
            AddField(_indicadorApuracao);
        }

        /// <summary>
        /// Not supported; the adjustments come from the store through the movement-list overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Lines come out in the store collection's iteration order, with the shared fields
            // overwritten once per adjustment.
            foreach (var ajuste in _storeSef.AjusteApuracaoIcms)
            {
                _ufAjusteApuracaoIcms.Value = string.Empty;
                _codigoAjusteApuracaoIcms.Value = ajuste.AjusteApuracao;
                _valorAjusteApuracaoIcms.Value = ajuste.Valor;
                _numeroDocumentoArrecadacaoEstadual.Value = ajuste.NumeroDocumento;
                _numeroProcessoVinculadoAjuste.Value = ajuste.ProcessoNumero;
                // Setting null rather than leaving these fields alone keeps each line independent
                // of the one before.
                _indicadorOrigemProcesso.Value = null;
                _descricaoProcesso.Value = string.Empty;
                _codigoInformacaoObservacao.Value = ajuste.CodigoComplemento;
                _indicadorApuracao.Value = null;
                AppendLine(stringBuilder);
            }
        }
    }
}
