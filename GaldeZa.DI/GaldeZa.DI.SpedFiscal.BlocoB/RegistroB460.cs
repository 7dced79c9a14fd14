/*
 * Writes one B460 line per ISS adjustment movement whose adjustment is in group "4". Seven fields
 * are registered in the constructor, in line order. Append joins AjusteDaApuracaoMov to Impostos
 * by tax id and to AjusteDaApuracao by adjustment id, then filters the result. For each match it
 * overwrites the shared field values and emits a line.
 */
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB460 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _indicadordeducao = new Alpha("IND_DED");
        private readonly Numerico _valorDeducao = new Numerico("VL_DED", 18, true);
        private readonly Alpha _numeroprocesso = new Alpha("NUM_PROC");
        private readonly Alpha _indicadorprocesso = new Alpha("IND_PROC");
        private readonly Alpha _descricaoprocesso = new Alpha("PROC");
        private readonly Alpha _codigoinf = new Alpha("COD_INF_OBS");
        private readonly Alpha _indicadorobrigacao = new Alpha("IND_OBR");



        public RegistroB460(IFiscalStore fiscalStore) : base("B460")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indicadordeducao);
            AddField(_valorDeducao);
            AddField(_numeroprocesso);
            AddField(_indicadorprocesso);
            AddField(_descricaoprocesso);
            AddField(_codigoinf);
            AddField(_indicadorobrigacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {            
            // Grupo is compared as text, so only adjustments whose Grupo is exactly "4" are kept.
            var grupoDeducoes = "4";
            // The joins are inner joins, so a movement whose tax or adjustment id has no match is
            // dropped. A movement matching several rows on either side yields one line per
            // combination, and an empty result writes nothing.
            foreach (var value in _fiscalStore.AjusteDaApuracaoMov.Join(_fiscalStore.Impostos, ajm => ajm.Imposto, i => i.ID, (ajm, i) => new {ajm, i})
                          .Join(_fiscalStore.AjusteDaApuracao, a => a.ajm.AjusteApuracao, aj => aj.ID, (a, aj) => new {a, aj})
                          .Where(a => a.a.i.Tipo == (int)Impostos.ImpostoTipoEnum.ISS && a.aj.Grupo == grupoDeducoes)
                          .Select(a => new {a.a.ajm}))
            {
                _indicadordeducao.Value = value.ajm.TipoDeducaoApuracaoIssId;
                _valorDeducao.Value = value.ajm.Valor;
                _numeroprocesso.Value = value.ajm.ProcessoNumero;
                _indicadorprocesso.Value = value.ajm.OrigemProcessoFiscalId;
                _descricaoprocesso.Value = value.ajm.ProcessoComplemento;
                _codigoinf.Value = value.ajm.CodigoComplemento;
                _indicadorobrigacao.Value = value.ajm.TipoObrigacaoIssId;

                // The field objects are shared across iterations. Every field is assigned above in
                // each pass, so no value carries over from the previous line.
                AppendLine(stringBuilder);
            }
        }
        

        /// <summary>
        /// The movement list is ignored, and output comes only from the fiscal store, as in the
        /// overload above.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            Append(stringBuilder);
        }


    }
}
