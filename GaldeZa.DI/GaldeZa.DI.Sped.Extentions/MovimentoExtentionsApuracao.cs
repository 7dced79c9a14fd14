using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>
    /// Filtros dos movimentos fiscais e das configurações de ajuste que o encerramento da apuração de impostos aplica.
    /// </summary>
    public static class MovimentoExtentionsApuracao
    {
        /// <summary>O capítulo 22 da NCM: bebidas, líquidos alcoólicos e vinagres.</summary>
        private const string CapituloNcmBebidas = "22";

        /// <summary>Os movimentos da operação da configuração do ajuste: internas (CFOP 1/5), interestaduais (2/6) ou do exterior (3/7); não definida, todos.</summary>
        public static IEnumerable<Movimento> AplicarFiltroApuracao(this IEnumerable<Movimento> movimentos, IndTipoApuracaoEnum operacao)
        {
            switch (operacao)
            {
                case IndTipoApuracaoEnum.Interna:
                    return movimentos.SomenteInternas();
                case IndTipoApuracaoEnum.Interestadual:
                    return movimentos.SomenteInterestaduais();
                case IndTipoApuracaoEnum.Exterior:
                    return movimentos.SomenteEntradasExterior().Concat(movimentos.SomenteSaidasExterior());
                default:
                    return movimentos;
            }
        }

        public static IEnumerable<Movimento> SomenteComIndicadorCreditoEstimulo(this IEnumerable<Movimento> movimentos, int indicadorApuracao) =>
            movimentos.Where(c => c.IndCreditoEst == indicadorApuracao);

        /// <summary>Tira os prestadores de serviço (o FUST e o FUNTTEL incidem sobre a receita dos demais).</summary>
        public static IEnumerable<Movimento> SomenteNaoPrestadores(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => !c.PrestadorServico);

        public static IEnumerable<Movimento> SomenteComIcmsAnt(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ValorICMSAnt > 0);

        public static IEnumerable<Movimento> SomenteComProtegeGO(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ValorICMSProtege > 0);

        /// <summary>Entradas de fornecedor optante do Simples Nacional com crédito de ICMS destacado.</summary>
        public static IEnumerable<Movimento> SomenteComSimplesNacional(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.SimplesNacional != 0 && c.ValorSimplesNacional > 0);

        /// <summary>As entradas que devolvem uma venda (o contrário de SemDecolucoesSaida).</summary>
        public static IEnumerable<Movimento> SomenteDecolucoesSaida(this IEnumerable<Movimento> movimentos) =>
            movimentos.SomenteComCfops(Consts.CfopsDevolucao.Except(Consts.CfopsDevolucaoEntrada).ToArray());

        public static IEnumerable<Movimento> SomenteComAgrupadorE115(this IEnumerable<Movimento> movimentos, string agrupador) =>
            movimentos.Where(c => c.AgrupadorE115 == agrupador);

        /// <summary>Pelo CST do ICMS, com ou sem o dígito da origem à frente.</summary>
        public static IEnumerable<Movimento> SomenteComCstIcms(this IEnumerable<Movimento> movimentos, params string[] csts) =>
            movimentos.Where(c => !string.IsNullOrEmpty(c.CstIcms) && (csts.Contains(c.CstIcms) || (c.CstIcms.Length == 3 && csts.Contains(c.CstIcms.Substring(1)))));

        public static IEnumerable<Movimento> SomenteComNcm(this IEnumerable<Movimento> movimentos, params string[] ncms) =>
            movimentos.Where(c => ncms.Contains(c.Ncm));

        public static IEnumerable<Movimento> ComNCMBebidas(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.Ncm != null && c.Ncm.StartsWith(CapituloNcmBebidas));

        public static IEnumerable<Movimento> SemNCMBebidas(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.Ncm == null || !c.Ncm.StartsWith(CapituloNcmBebidas));

        public static List<Movimento> Copy(this List<Movimento> movimentos) => new List<Movimento>(movimentos);
    }
}
