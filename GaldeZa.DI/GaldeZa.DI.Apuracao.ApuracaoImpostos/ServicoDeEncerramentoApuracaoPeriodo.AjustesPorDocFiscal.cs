/*
 * Sums adjustment movement values for the store's current assessment period, keeping only
 * movements whose document date falls between the store's start and end dates. Each method first
 * builds a query of movements and returns 0 early if it is empty. It then joins the movements to
 * adjustment definitions, filtered by Grupo, to get the total. The three methods differ in what
 * else they filter on: code characters per UF, a UF and tax id, or a tax id and revenue code. All
 * of them only read from the IApuracaoStore passed in.
 */
using System;
using System.Linq;
using LinqToDB.Tools;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {

        /// <summary>
        /// Handles only tipoImposto 1 and 3; any other value skips both blocks and returns 0.
        /// </summary>
        private decimal ObterAjustesApuracaoGrupoDocFiscal(IApuracaoStore _ApuracaoStore, int tipoImposto, string Uf, string Grupo)
        {
            decimal somaAjustes = 0;

            if (tipoImposto == 1)
            {
                // The Grupo value picks the allowed third character of the Sefaz code. With Grupo
                // "0" a code must have '3', '4' or '5' there, and with any other Grupo it must
                // have '0', '1' or '2'.
                string[] terceirodigitoIcms = Grupo == "0" ? new string[] { "3", "4", "5" } : new string[] { "0", "1", "2" };
                string[] quartodigitoIcms = new string[] { "0", "3", "4", "5", "6", "7", "8" };

                // Movements must belong to the store's period, fall in the date range and point to
                // an adjustment whose Grupo matches. This branch does not filter movements by the
                // Uf parameter.
                var joinAjustes = from aj in _ApuracaoStore.AjusteDaApuracao
                                  where aj.Grupo == Grupo
                                  join m in _ApuracaoStore.AjusteDaApuracaoMov on aj.ID equals m.AjusteApuracao
                                  where m.PeriodoApuracao == _ApuracaoStore.ApuracaoPeriodoId
                                    && m.DataDocumento >= _ApuracaoStore.DataInicio && m.DataDocumento <= _ApuracaoStore.DataFinal
                                  select new { imposto = m.Imposto, cod = m.AjusteApuracao, valor = m.Valor, dt = m.DataDocumento };

                if (!joinAjustes.Any())
                    return somaAjustes;

                // UF codes come from the establishment's UF, not the Uf parameter, and need more
                // than 8 characters. Substring(2,1) reads the third character and Substring(3,1)
                // the fourth. Example: Grupo "0" with Sefaz "XX40…" passes, because '4' is allowed
                // third and '0' is allowed fourth. If several UF rows match one movement, its
                // value is added once per row.
                var joinAjUfs = from a in _ApuracaoStore.AjusteApuracaoUfs
                                where a.UF == _ApuracaoStore.Estabelecimento.UF && a.Sefaz.Length > 8
                                join a2 in joinAjustes on a.AjusteApuracaoID equals a2.cod
                                where terceirodigitoIcms.Contains(a.Sefaz.Substring(2, 1)) && quartodigitoIcms.Contains(a.Sefaz.Substring(3, 1))
                                select (new { valor = a2.valor });

                somaAjustes = joinAjUfs.Sum(c => c.valor);

            }

            if (tipoImposto == 3)
            {
                // Uses the same third-character rule as the tipoImposto 1 branch, but the fourth
                // character must be '1'.
                string[] terceirodigitoIcmsSt = Grupo == "0" ? new string[] { "3", "4", "5" } : new string[] { "0", "1", "2" };
                string[] quartodigitoIcmsSt = new string[] { "1" };

                // Unlike the branch above, both the movements and the UF code rows are filtered by
                // the Uf parameter.
                var joinAjustesIcmsSt = from aj in _ApuracaoStore.AjusteDaApuracao
                                        where aj.Grupo == Grupo
                                        join m in _ApuracaoStore.AjusteDaApuracaoMov on aj.ID equals m.AjusteApuracao
                                        where m.PeriodoApuracao == _ApuracaoStore.ApuracaoPeriodoId
                                          && m.DataDocumento >= _ApuracaoStore.DataInicio && m.DataDocumento <= _ApuracaoStore.DataFinal
                                          && m.UF == Uf
                                        select new { imposto = m.Imposto, cod = m.AjusteApuracao, valor = m.Valor, dt = m.DataDocumento };

                if (!joinAjustesIcmsSt.Any())
                    return somaAjustes;

                var joinAjUfs = from a in _ApuracaoStore.AjusteApuracaoUfs
                                where a.UF == Uf && a.Sefaz.Length > 8
                                join a2 in joinAjustesIcmsSt on a.AjusteApuracaoID equals a2.cod
                                where terceirodigitoIcmsSt.Contains(a.Sefaz.Substring(2, 1)) && quartodigitoIcmsSt.Contains(a.Sefaz.Substring(3, 1))
                                select (new { valor = a2.valor });

                somaAjustes = joinAjUfs.Sum(c => c.valor);

            }

            return somaAjustes;

        }

        /// <summary>
        /// The Impostos join keeps only movements whose tax id exists in that table and equals
        /// impostoId.
        /// </summary>
        decimal ObterAjustesApuracaoGrupoPorUF(string Grupo, int impostoId, IApuracaoStore _ApuracaoStore, string UF, int periodoImpostoId = 0)
        {

            var periodoapuracaoicmsid = _ApuracaoStore.ApuracaoPeriodoId;
            decimal somaAjustes = 0;

            // In(...) accepts movements from the store's period or from periodoImpostoId. With the
            // default 0, only period id 0 is added as a second match.
            var joinAjustes = from m in _ApuracaoStore.AjusteDaApuracaoMov
                              where m.PeriodoApuracao.In(periodoapuracaoicmsid, periodoImpostoId)
                                    && m.DataDocumento >= _ApuracaoStore.DataInicio && m.DataDocumento <= _ApuracaoStore.DataFinal
                                    && m.UF == UF
                              select new
                              {
                                  imposto = m.Imposto,
                                  cod = m.AjusteApuracao,
                                  valor = m.Valor,
                                  dt = m.DataDocumento,
                              };

            if (!joinAjustes.Any())
                return somaAjustes;

            somaAjustes = (from ajm in joinAjustes
                           join aj in _ApuracaoStore.AjusteDaApuracao on ajm.cod equals aj.ID
                           join i in _ApuracaoStore.Impostos on ajm.imposto equals i.ID
                           where aj.Grupo == Grupo && i.ID == impostoId
                           select ajm.valor).Sum();

            return somaAjustes;

        }
        /// <summary>
        /// Does not filter by UF. Both the movement's adjustment id and codigoReceita go through
        /// ComZerosAEsquerda(3) before they are compared, so they are matched in the same form.
        /// </summary>
        decimal ObterAjustesApuracaoPorGrupoImpostoECodigoReceita(string Grupo, int impostoId, string codigoReceita, IApuracaoStore _ApuracaoStore)
        {
            decimal somaAjustes = 0;

            var joinAjustes = from m in _ApuracaoStore.AjusteDaApuracaoMov
                              where m.PeriodoApuracao == _ApuracaoStore.ApuracaoPeriodoId
                                 && m.DataDocumento >= _ApuracaoStore.DataInicio && m.DataDocumento <= _ApuracaoStore.DataFinal
                              select new
                              {
                                  imposto = m.Imposto,
                                  cod = m.AjusteApuracao,
                                  valor = m.Valor,
                                  dt = m.DataDocumento,
                              };

            if (!joinAjustes.Any())
                return somaAjustes;

            somaAjustes = (from ajm in joinAjustes
                           join aj in _ApuracaoStore.AjusteDaApuracao on ajm.cod equals aj.ID
                           where aj.Grupo == Grupo && ajm.imposto == impostoId && ajm.cod.ComZerosAEsquerda(3) == codigoReceita.ComZerosAEsquerda(3)
                           select (new { valor = ajm.valor })).Sum(c => c.valor);

            return somaAjustes;

        }

    }
}
