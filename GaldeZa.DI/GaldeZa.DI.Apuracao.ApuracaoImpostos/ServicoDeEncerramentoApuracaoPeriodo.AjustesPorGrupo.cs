/*
 * Sums the values of adjustment movements for an assessment date range, filtered by adjustment
 * group, as three private helpers of a partial service class. Each helper queries the collections
 * of the IApuracaoStore passed in and joins movements to their adjustment definitions by ID. The
 * first filters by period and drops movements flagged NaoGerarDebEspec. The other two keep only
 * the store's current tax and split adjustments by the length of their UF-specific Sefaz code: up
 * to 8 characters, or more than 8.
 */
using System.Linq;
using System;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.Dominio;
using GaldeZa.Dominio.AjusteApuracaoMov;
using TaxOne.Tipos;
using GaldeZa.DI.Impostos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        private decimal ObterAjustesApuracaoGrupo(string Grupo, IApuracaoStore _ApuracaoStore)
        {
            decimal ajustesApuracaoGrupo = 0;

            // Keeps movements of the store's current period whose document date lies within
            // DataInicio and DataFinal, both inclusive.
            var ljsPreLJ =
            (
                from ajm in _ApuracaoStore.AjusteDaApuracaoMov.Where(m => m.PeriodoApuracao == _ApuracaoStore.ApuracaoPeriodoId
                                                                            && m.DataDocumento >= _ApuracaoStore.DataInicio && m.DataDocumento <= _ApuracaoStore.DataFinal
                                                                            && !m.NaoGerarDebEspec)
                select new { Imposto = ajm.Imposto, AjusteApuracao = ajm.AjusteApuracao, Valor = ajm.Valor, DataDocumento = ajm.DataDocumento }
            );

            // With no movement in range, 0 is returned without running the group join.
            if (!ljsPreLJ.Any())
                return ajustesApuracaoGrupo;

            // The join drops movements whose AjusteApuracao matches no adjustment ID, and the
            // where clause keeps only adjustments of the given group.
            var ljsFinalLJ =
            (
                from aj in _ApuracaoStore.AjusteDaApuracao
                join ajm in ljsPreLJ on aj.ID equals ajm.AjusteApuracao
                where aj.Grupo == Grupo
                select new { Valor = ajm.Valor }
            );

            ajustesApuracaoGrupo = ljsFinalLJ.Select(c => c.Valor).Sum();

            return ajustesApuracaoGrupo;
        }

        /// <summary>
        /// Keeps the store's current tax and the date range, but applies no period filter. A
        /// movement is counted once for each UF row whose UF equals the movement's own UF.
        /// </summary>
        private decimal ObterAjustesApuracaoGrupoCodigoSefazAte8Digitos(string Grupo, IApuracaoStore _ApuracaoStore)
        {
            var ljsLJ =
            (
                from ajm in _ApuracaoStore.AjusteDaApuracaoMov
                    from i in _ApuracaoStore.Impostos
                    from aj in _ApuracaoStore.AjusteDaApuracao
                    join ajUf in _ApuracaoStore.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                    where ajm.Imposto == i.ID
                            && i.ID == _ApuracaoStore.ImpostoId
                            && aj.ID == ajm.AjusteApuracao
                            && aj.Grupo == Grupo
                            && ajm.DataDocumento >= _ApuracaoStore.DataInicio
                            && ajm.DataDocumento <= _ApuracaoStore.DataFinal
                            && ajUf.Sefaz.Length <= 8
                            && ajUf.UF == ajm.UF
                select new { Valor = ajm.Valor }
            );

            decimal ajustesApuracaoGrupo = ljsLJ.Select(c => c.Valor).Sum();
            
            return ajustesApuracaoGrupo;
        }

        /// <summary>
        /// Unlike the previous method, this accepts several groups and needs Sefaz codes longer
        /// than 8 characters. The UF row must match the establishment's UF, not the movement's.
        /// </summary>
        private decimal ObterAjustesApuracaoGrupoComFiltroSefazMaiorDoQueOitoDigitos(IApuracaoStore _ApuracaoStore, params string[] grupos)
        {
            var ljsLJ =
            (
                from ajm in _ApuracaoStore.AjusteDaApuracaoMov
                from i in _ApuracaoStore.Impostos
                from aj in _ApuracaoStore.AjusteDaApuracao
                join ajUf in _ApuracaoStore.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                where ajm.Imposto == i.ID
                        && i.ID == _ApuracaoStore.ImpostoId
                        && aj.ID == ajm.AjusteApuracao
                        && grupos.Contains(aj.Grupo)
                        && ajm.DataDocumento >= _ApuracaoStore.DataInicio
                        && ajm.DataDocumento <= _ApuracaoStore.DataFinal
                        && ajUf.Sefaz.Length > 8
                        && ajUf.UF == _ApuracaoStore.Estabelecimento.UF
                select new { Valor = ajm.Valor }
            );

            decimal ajustesApuracaoGrupo = ljsLJ.Select(c => c.Valor).Sum();

            return ajustesApuracaoGrupo;
        }
    }
}
