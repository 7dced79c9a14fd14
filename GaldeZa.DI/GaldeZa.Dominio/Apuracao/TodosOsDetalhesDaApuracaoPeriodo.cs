/*
 * Saves a batch of period obligations. Each item is copied field by field into a new row object
 * from DBTaxOne and added, all inside one transaction from TransManager that is completed after
 * the last row is added.
 */
using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.DI.Apuracao;
using Obberel.DI;

namespace GaldeZa.Dominio.Apuracao
{
    public interface ITodosOsDetalhesDaApuracaoPeriodo
    {
        void IncluirEmLote(List<DetalheDaApuracaoPeriodo> detalhes);
    }

    /// <summary>As obrigações a recolher dos períodos de apuração, gravadas na tabela ApuracaoPeriodoDetalhe.</summary>
    public class TodosOsDetalhesDaApuracaoPeriodo : ITodosOsDetalhesDaApuracaoPeriodo
    {
        public void IncluirEmLote(List<DetalheDaApuracaoPeriodo> detalhes)
        {
            // Complete is reached only after every Add returns, so an exception from Add leaves
            // the using block without calling it.
            using (var transacao = TransManager.GetTrans("default", true))
            {
                // An empty list adds nothing but still completes the transaction; detalhes must
                // not be null, or the foreach throws.
                foreach (var detalhe in detalhes)
                {
                    var linha = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                    linha.PeriodoApuracaoId = detalhe.PeriodoApuracaoId;
                    linha.UF = detalhe.UF;
                    linha.CodigoObrigacao = detalhe.CodigoObrigacao;
                    linha.ValorRecolher = detalhe.ValorRecolher;
                    linha.DataVencimentoObrigacao = detalhe.DataVencimentoObrigacao;
                    linha.CodigoReceita = detalhe.CodigoReceita;
                    linha.Complemento = detalhe.Complemento;
                    linha.Add();
                }
                transacao.Complete();
            }
        }
    }
}
