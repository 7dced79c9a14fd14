using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais
{
    /// <summary>Operações que a procedure de geração de movimentos fiscais lê: entradas, saídas ou ambas.</summary>
    public enum IndicadorOperacaoEnum
    {
        Entrada = 0,
        Saida = 1,
        Ambos = 2,
        Entradas = Entrada,
        Saidas = Saida,
        EntradaContribuinte = Entrada,
        // A exportação da análise fiscal chama RE (entradas e saídas) as duas operações.
        RE = Ambos
    }

    /// <summary>A procedure que grava os movimentos fiscais de um estabelecimento e período na tabela de movimentos.</summary>
    public interface IProcedureDeGeracaoDeMovimentos
    {
        void Executar(int estabelecimento, IndicadorOperacaoEnum[] operacoes, DateTime dataInicial, DateTime dataFinal, string participante, int usuario);
    }

    public interface ITodosOsMovimentosFiscais
    {
        /// <summary>Os movimentos gerados para o estabelecimento e período, lidos em lotes do tamanho informado.</summary>
        IEnumerable<List<Movimento>> ObterMovimentosGeradosEmLotes(int estabelecimento, DateTime dataInicial, DateTime dataFinal, int tamanhoDoLote);
    }
}
