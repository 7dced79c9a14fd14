using System.Linq;
using GaldeZa.DI.Impostos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    /// <summary>
    /// Parte do encerramento que grava a obrigação a recolher de um débito especial (grupo 5 dos ajustes) que ainda
    /// não tem detalhe no período; a que já tem é somada por AtualizarValorRecolherDetalhesDebitoEspecial.
    /// </summary>
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        private void AdicionarDetalhesDebitoEspecial(ApuracaoPeriodoResumo apuracaoResumo, IGrouping<dynamic, MovimentoAjusteVinculado> movvinculado,
            IApuracaoStore apuracaoStore, int quantidadeMovimentosVinculadosAgrupados, int impostoicms)
        {
            var chave = movvinculado.Key;
            var detalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
            detalhe.PeriodoApuracaoId = apuracaoResumo.PeriodoApuracao;
            detalhe.UF = apuracaoResumo.UF;
            detalhe.CodigoObrigacao = (string)chave.CodigoObrigacao;
            detalhe.CodigoReceita = (string)chave.CodigoReceita;
            detalhe.DataVencimentoObrigacao = apuracaoStore.DataFinal.AddDays((int)chave.DiasVencimento);

            if ((int)chave.CatImposto == (int)TipoImpostoEnum.ICMSAntecipado)
                detalhe.ValorRecolher = ObterAjustesApuracaoIcmsAntecipado("5", impostoicms, movvinculado, apuracaoStore, apuracaoResumo)
                    .Where(c => c.CodigoObrigacao == detalhe.CodigoObrigacao && c.CodigoReceita == detalhe.CodigoReceita)
                    .Sum(c => c.ValorRecolher);
            else
                detalhe.ValorRecolher = ObterAjustesApuracaoPorGrupoImpostoECodigoReceita("5", impostoicms, ((object)chave.CodAjusteId).ToString(), apuracaoStore);

            if (detalhe.ValorRecolher > 0)
                detalhe.Add();
        }
    }
}
