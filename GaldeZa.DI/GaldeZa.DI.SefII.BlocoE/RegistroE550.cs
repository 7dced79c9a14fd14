/*
 * Writes E550 lines, one per entry in the store's AjusteApuracaoIpi collection. The six fields are
 * registered at construction in output order, and each line is appended through the inherited
 * AppendLine.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.@base;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE550 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        /// <summary>
        /// COD_AJ is a mandatory numeric field of width 3 that is not fixed-width; VL_AJ is numeric
        /// and the rest are text fields with the widths shown.
        /// </summary>
        private readonly Numerico _codigoAjusteApuracaoIpi = new Numerico("COD_AJ", 3, isMandatory: true, isFixed: false);
        private readonly Numerico _valorAjusteApuracaoIpi = new Numerico("VL_AJ", 1);
        private readonly Alpha _indicadorOrigemDocumento = new Alpha("IND_DOC", 255);
        private readonly Alpha _numeroDocumentoAjusteApuracao = new Alpha("NUM_DOC", 25);
        private readonly Alpha _descricaoAjusteApuracao = new Alpha("DESCR_AJ", 60);
        private readonly Alpha _codigoInformacaoObservacao = new Alpha("COD_INF_OBS", 9);

        /// <summary>
        /// The store is kept so that Append can read the IPI adjustment list when it runs.
        /// </summary>
        public RegistroE550(IStoreSef storeSef) : base("E550")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_codigoAjusteApuracaoIpi);
            AddField(_valorAjusteApuracaoIpi);
            AddField(_indicadorOrigemDocumento);
            AddField(_numeroDocumentoAjusteApuracao);
            AddField(_descricaoAjusteApuracao);
            AddField(_codigoInformacaoObservacao);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The line count equals the number of IPI adjustments in the store, so an empty
            // collection writes no E550 lines.
            foreach (var ajusteApuracaoIpi in _storeSef.AjusteApuracaoIpi)
            {
                #region TESTE
               
                AppendLine(stringBuilder);
                #endregion
            }
        }
    }
}
