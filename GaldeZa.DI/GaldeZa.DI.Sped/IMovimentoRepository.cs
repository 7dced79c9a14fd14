/*
 * Declares fiscal movement reads by establishment and date range through several methods: by
 * operation direction, for contributions, in batches from MovFiscal, and for one or many
 * establishments. It also declares a void update that also takes an Entidade.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Data.SqlClient;
using LinqToDB;
using GaldeZa.DI.Database.Bd;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Extension;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Utility.DataHelper;
using TaxOne.Utility;

namespace GaldeZa.DI.Sped
{
    public interface IMovimentoRepository
    {
        /// <summary>
        /// operacao accepts any IndicadorOperacaoEnum member, which includes naoDefinido (-1) and
        /// Ambos besides Entrada and Saida.
        /// </summary>
        List<Movimento> GetAll(int estabelecimento, IndicadorOperacaoEnum operacao, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Reads the same establishment and range as the overload below, but from MovFiscal in
        /// batches.
        /// </summary>
        List<Movimento> GetAllFromMovFiscalInBatches(int estabelecimento, DateTime dataInicial, DateTime dataFinal);

        List<Movimento> GetAllContribuicoes(int estabelecimento, IndicadorOperacaoEnum operacao, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// This overload and the next differ only in one establishment versus an array of them.
        /// </summary>
        List<Movimento> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal);

        List<Movimento> GetAll(int[] estabelecimentos, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// The only method here that takes an Entidade, and the only one that returns nothing.
        /// </summary>
        void AtualizaMovimento(int[] estabelecimentos, DateTime dataInicial, DateTime dataFinal, Entidade entidade);
    }
}
