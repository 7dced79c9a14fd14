/*
 * Writes D197 adjustment lines from the objects passed as chaveRegistroSuperior. Every argument
 * must be an AjusteApuracaoMovimento: the as-cast turns any other object into null, and the
 * grouping key would then throw. The adjustments are grouped by tax, item, adjustment and SEFAZ
 * adjustment code. Each group writes one line with summed base, ICMS and other values.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.Utils;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD197 : Registro
    {
        private ILog log = LogFactory.GetLog<RegistroD197>();

        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codAjuste = new Alpha("COD_AJ", 10, false);
        private readonly Alpha _descComp = new Alpha("DESCR_COMPL_AJ", 200, false);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS ", 18, false, false);
        private readonly Numerico _valorOutros = new Numerico("VL_OUTROS", 18, false, false);

        public RegistroD197(IFiscalStore fiscalStore) : base("D197")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        void AddFields()
        {
            AddField(_codAjuste);
            AddField(_descComp);
            AddField(_codItem);
            AddField(_valorBaseIcms);
            AddField(_aliqIcms);
            AddField(_valorIcms);
            AddField(_valorOutros);
            
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            log.Debug($"Inicio da Geração de Ajuste Vinculado a Documento ");
            ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"Inicio da Geração de Ajuste Vinculado a Documento ", 0, 0);
            // ToList materialises the groups before the loop, so the grouping is done only once.
            var chaveRegistroD197 = chaveRegistroSuperior.Select(x => x as GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento).GroupBy(x => new
            {
                x.Imposto,
                x.Item,
                x.AjusteApuracao,
                x.CodigoAjusteSefaz
            }).ToList();
            log.Debug($"Fim da Consulta de Ajuste Vinculado a Documento");
            ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"Fim da Consulta de Ajuste Vinculado a Documento", 0, 0);
            foreach (var itemAgrupado in chaveRegistroD197)
            {
                _codAjuste.Value = itemAgrupado.Key.CodigoAjusteSefaz;
                // When the code passes EhAjusteCat66SP, the description is the first adjustment's
                // Cfop. Otherwise it is the greatest Complemento under string ordering.
                _descComp.Value = itemAgrupado.Key.CodigoAjusteSefaz.EhAjusteCat66SP()
                ? itemAgrupado.FirstOrDefault()?.Cfop
                : itemAgrupado.Max(x => x.Complemento);
                _codItem.Value = itemAgrupado.Key.Item;
                // Amounts are summed across the group; for example, bases of 100 and 50 give 150.
                // The rate takes the largest value, so rates of 12 and 18 give 18.
                _valorBaseIcms.Value = itemAgrupado.Sum(x => x.BaseImposto);
                _aliqIcms.Value = itemAgrupado.Max(x => x.AliqImposto);
                _valorIcms.Value = itemAgrupado.Sum(x => x.Valor);
                _valorOutros.Value = itemAgrupado.Sum(x => x.ValorOutros);
                AppendLine(stringBuilder);
            }
        }
    }
}
