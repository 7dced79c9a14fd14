/*
 * Writes C300 lines summarising outgoing documents of model "02" in situation "00", one line per
 * model, series, subseries, date and account, giving the first and last serial and the summed
 * document, PIS and COFINS values. Nothing is written when the fiscal store's SPED profile is
 * nenhum.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC300 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codModeloDocFiscal = new Alpha("COD_MOD", 2);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _sub = new Alpha("SUB", 3);
        private readonly Numerico _primeiroDoc = new Numerico("NUM_DOC_INI", 6, true, false, 0);
        private readonly Numerico _ultimoDoc = new Numerico("NUM_DOC_FIN", 6, true, false, 0);
        private readonly NumericoData _data = new NumericoData("DT_DOC", true);
        private readonly Numerico _valorContabil = new Numerico("VL_DOC", 18, false, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 18, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 18, false, false, 2);
        private readonly Alpha _codConta = new Alpha("COD_CTA", 30);

        private static readonly string[] ModelosRegistroC300 = { "02" };
        private static readonly string[] SituacoesRegistroC300 = { "00" };

        public RegistroC300(IFiscalStore fiscalStore) : base("C300")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codModeloDocFiscal);
            AddField(_serie);
            AddField(_sub);
            AddField(_primeiroDoc);
            AddField(_ultimoDoc);
            AddField(_data);
            AddField(_valorContabil);
            AddField(_valorPis);
            AddField(_valorCofins);
            AddField(_codConta);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.nenhum)
                return;

            // The filtered sequence is materialised once so the grouping works over a fixed list.
            var movimentos = ObterMovimentosRegistroC300().ToList();
            // Grouping by DocLanc keeps each date apart, so documents of one series issued on two
            // days produce two lines, and a different AccountCode splits a day further.
            var grupoMovimentosRegistroC300 = movimentos.GroupBy(
                c => new
                {
                    c.Model,
                    c.SeriesStr,
                    c.SubStr,
                    c.DocLanc,
                    c.AccountCode
                });
            foreach (var movimento in grupoMovimentosRegistroC300)
            {
                _codModeloDocFiscal.Value = movimento.Key.Model;
                _serie.Value = movimento.Key.SeriesStr;
                _sub.Value = movimento.Key.SubStr;
                // The range comes from the lowest and highest Serial of the group, e.g. serials
                // 101, 102 and 105 give 101 to 105; gaps inside the range are not shown on this
                // line.
                _primeiroDoc.Value = movimento.Min(c => c.Serial);
                _ultimoDoc.Value = movimento.Max(c => c.Serial);
                _data.Value = movimento.Key.DocLanc;
                // VL_DOC sums ValorContabil of every movement in the group.
                _valorContabil.Value = movimento.Sum(c => c.ValorContabil);
                _valorPis.Value = movimento.Sum(c => c.ValorPis);
                _valorCofins.Value = movimento.Sum(c => c.ValorCofins);
                _codConta.Value = movimento.Key.AccountCode;
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Chains the model, situation and outgoing filters over all movements in the fiscal store.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosRegistroC300()
        {
            return _fiscalStore
               .Movimentos.SomenteModelos(ModelosRegistroC300)
               .SomenteSituacoes(SituacoesRegistroC300)
               .SomenteSaidas();
        }
    }
}
