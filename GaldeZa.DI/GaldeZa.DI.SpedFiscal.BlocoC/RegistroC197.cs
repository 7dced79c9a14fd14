/*
 * Writes one C197 line per adjustment group: the received objects are read as
 * AjusteApuracaoMovimento, grouped by tax, item, apuração adjustment, SEFAZ code and UF, and each
 * group's base, ICMS and other values are summed while the rate is its maximum. The complementary
 * description comes from the CFOP, the stored adjustment description or the movement's own
 * complement, depending on the code and on an entity setting.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC197 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codAjuste = new Alpha("COD_AJ", 10);
        private readonly Alpha _descComp = new Alpha("DESCR_COMPL_AJ", 200);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS ", 18, false, false, 2);
        private readonly Numerico _valorOutros = new Numerico("VL_OUTROS", 18, false, false, 2);

        public RegistroC197(IFiscalStore fiscalStore) : base("C197")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codAjuste);
            AddField(_descComp);
            AddField(_codItem);
            AddField(_valorBaseIcms);
            AddField(_aliqIcms);
            AddField(_valorIcms);
            AddField(_valorOutros);
        }

        private ILog log = LogFactory.GetLog<RegistroC197>();

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            log.Debug($"Inicio da Geração de Ajuste Vinculado a Documento ");


            Utils.ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"Inicio da Geração de Ajuste Vinculado a Documento ", 0, 0);


            // Each element must be an AjusteApuracaoMovimento: any other type becomes null through
            // as, and the key selector then reads members of null.
            var grupoMovimentosDeAjuste = chaveRegistroSuperior.Select(x => x as AjusteApuracaoMovimento)
                .GroupBy(x => new
                {
                    x.Imposto,
                    x.Item,
                    x.AjusteApuracao,
                    x.CodigoAjusteSefaz,
                    x.UF
                }).ToList();

            log.Debug("Fim da Consulta de Ajuste Vinculado a Documento");


            Utils.ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", "Fim da Consulta de Ajuste Vinculado a Documento", 0, 0);



            foreach (var ajuste in grupoMovimentosDeAjuste)
            {
                _codAjuste.Value = ajuste.Key.CodigoAjusteSefaz;
                // For codes EhAjusteCat66SP accepts, the description holds the first movement's
                // Cfop; otherwise ObterDescicaoComplementar decides. Groups are never empty, so
                // FirstOrDefault finds a movement here.
                _descComp.Value = MovimentoExtentions.EhAjusteCat66SP(ajuste.Key.CodigoAjusteSefaz)
                    ? ajuste.FirstOrDefault()?.Cfop
                    : ObterDescicaoComplementar(ajuste.FirstOrDefault()?.Complemento,
                        ajuste.FirstOrDefault()?.AjusteApuracao);
                _codItem.Value = ajuste.Key.Item;
                _valorBaseIcms.Value = ajuste.Sum(x => x.BaseImposto);
                // Maximum, not sum: rates 12 and 18 in one group report 18.
                _aliqIcms.Value = ajuste.Max(c => c.AliqImposto);
                _valorIcms.Value = ajuste.Sum(c => c.Valor);
                _valorOutros.Value = ajuste.Sum(c => c.ValorOutros);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// With InformarEmbasamentoDescricaoRegistroC197 on, returns the Descricao of the stored
        /// adjustment whose id matches, or an empty string when none matches or the id is null;
        /// with it off, returns the movement's complement unchanged, which may be null.
        /// </summary>
        private string ObterDescicaoComplementar(string complemento, string ajusteApuracaoId)
        {
            if (_fiscalStore.Entidade.InformarEmbasamentoDescricaoRegistroC197)
            {
                _fiscalStore.AjusteDaApuracaoAgrupado.TryGetValue(ajusteApuracaoId ?? string.Empty,
                    out var ajusteApuracao);
                return ajusteApuracao?.Descricao ?? string.Empty;
            }

            return complemento;
        }
    }
}
