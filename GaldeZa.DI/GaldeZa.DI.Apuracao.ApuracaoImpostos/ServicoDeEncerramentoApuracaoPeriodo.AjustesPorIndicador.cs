/*
 * Sums adjustment movement values for one tax and period. Each method reads the date range from
 * the IApuracaoStore it is given and returns a decimal total. The first totals movements of the
 * store's own tax whose adjustment is in any of the given groups and has a row for the
 * establishment's state with a code of at most eight characters. The second totals movements of a
 * given tax, one group and one assessment indicator.
 */
using System;
using System.Data.Common;
using System.Linq;
using LinqToDB;
using LinqToDB.Mapping;
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Infra.DI.Estabelecimentos;
using GaldeZa.Infra.Log4Net;
using GaldeZa.Loja.ApuracaoMensal;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        private decimal ObterAjustesApuracaoGrupoComFiltroSefazAteOitoDigitos(IApuracaoStore _ApuracaoStore, params string[] grupos)
        {
            // Both date bounds are inclusive. An adjustment with more than one matching state row
            // adds its movement once per row, because of the join. An empty group list matches
            // nothing.
            var tpAjuste = (from ejm in _ApuracaoStore.AjusteDaApuracaoMov
                                from ejs in _ApuracaoStore.Impostos
                                from aj in _ApuracaoStore.AjusteDaApuracao
                                join ajUf in _ApuracaoStore.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                                where ejm.Imposto == ejs.ID && ejs.ID == _ApuracaoStore.ImpostoId
                                        && ejm.AjusteApuracao == aj.ID
                                        && grupos.Contains(aj.Grupo)
                                        && ejm.DataDocumento >= _ApuracaoStore.DataInicio
                                        && ejm.DataDocumento <= _ApuracaoStore.DataFinal
                                        && ajUf.Sefaz.Length <= 8
                                        && ajUf.UF == _ApuracaoStore.Estabelecimento.UF
                                select new { Valor = ejm.Valor }).Sum(c=> c.Valor);

            return tpAjuste;
        }
        private decimal ObterAjustesApuracaoGrupoIndicador(string Grupo, int IndicadorApuracaoId, int ImpostoId, IApuracaoStore _ApuracaoStore)
        {
            var tpAjuste = 0m;

            // This query only builds the filter by tax and inclusive date range. It runs nothing
            // until Any or the later sum uses it.
            var ajustes = (from m in _ApuracaoStore.AjusteDaApuracaoMov
                           where m.Imposto == ImpostoId && m.DataDocumento >= _ApuracaoStore.DataInicio && m.DataDocumento <= _ApuracaoStore.DataFinal
                           select new
                           {
                               m.Imposto,
                               m.AjusteApuracao,
                               m.Valor,
                               m.DataDocumento,
                               m.IndApuracaoICMSid
                           });

            // If the tax has no movements in the period, zero comes back without the join to
            // adjustments.
            if (!ajustes.Any())
                return tpAjuste;

            // The earlier query is the source here, so its tax and date filters join the group and
            // indicator conditions in one query.
            tpAjuste = (from ajm in ajustes
                        join aj in _ApuracaoStore.AjusteDaApuracao on ajm.AjusteApuracao equals aj.ID
                        where aj.Grupo == Grupo
                            && ajm.IndApuracaoICMSid == IndicadorApuracaoId 
                        select new { Valor = ajm.Valor }).Sum(c => c.Valor);

            return tpAjuste;
        }
    }
}
