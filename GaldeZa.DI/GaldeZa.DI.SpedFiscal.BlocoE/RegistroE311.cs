/*
 * Writes one E311 line for each apuration adjustment of the parent's UF, first for DIFAL taxes and
 * then for FCP taxes. Each adjustment is linked to its tax by joining the adjustment's tax
 * reference to the tax ID, and the three field objects are overwritten before each line is
 * written.
 */
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TipoImposto = GaldeZa.DI.Impostos.ImpostoTipoEnum;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    class RegistroE311 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoCodigoIdentificacao _codAjusteApuracao = new NumericoCodigoIdentificacao("COD_AJ_APUR", 8, true);
        private readonly Alpha _descricao = new Alpha("DESCR_COMPL_AJ", 255);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ_APUR", 18, true, false, 2);


        public RegistroE311(IFiscalStore fiscalStore) : base("E311")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codAjusteApuracao);
            AddField(_descricao);
            AddField(_valorAjuste);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Requires at least one key, since First throws on an empty array; the first key is
            // taken as the UF code passed down by the parent.
            string chaveUf = chaveRegistroSuperior.First().ToString();

            // The order of this array fixes the output order, so all DIFAL adjustments are written
            // before any FCP adjustment.
            int[] tipos = new[]
                {
                    (int) TipoImposto.Difal, (int) TipoImposto.Fcp
                };

            foreach (var t in tipos)
            {
                // The inner join drops adjustments whose tax reference matches no tax. The query
                // runs once for each type, and ToList builds the list before any line is written.
                foreach (var item in _fiscalStore.AjusteDaApuracaoMov
                    .Join(_fiscalStore.Impostos, ajm => ajm.Imposto, i => i.ID, (ajm, i) => new { ajm, i })
                    .Where(a => a.i.Tipo == t && a.ajm.UF == chaveUf)
                    .Select(a => new { a.ajm.CodigoAjusteSefaz, a.ajm.Complemento, a.ajm.Valor})
                    .ToList())
                {
                    _codAjusteApuracao.Value = item.CodigoAjusteSefaz;
                    _descricao.Value = item.Complemento;
                    _valorAjuste.Value = item.Valor;

                    this.AppendLine(stringBuilder);
                }
            }
        }
    }
}
