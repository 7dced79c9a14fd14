/*
 * Builds the list of DMED movements for one entity and date range from fiscal source data. GetAll
 * loads the Entidade by id and asks the resolved ITodosOsMovimentosDaDmed service for movements of
 * the entity's BusinessPlaceId. It can keep only model 55 or 99 documents that have an
 * authentication key, then drops two Situacao codes and rows without a CPF, and copies five fields
 * into each result. MovimentoDmed is a separate plain data class with field name and caption
 * constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Ecf.UI;
using GaldeZa.Dominio.FonteDeDadosFiscais.Dmed;
using DmedMovimentoFiscal = GaldeZa.Dominio.FonteDeDadosFiscais.Dmed.DmedMovimento;

namespace GaldeZa.DI.Dmed.Repositorio
{
    public class MovimentoDmed
    {
        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Cardcode = "Cardcode";
            public static readonly string CardName = "CardName";
            /// <summary>
            /// The name string for ValorPago is "TotalIr", not the property name, so any lookup
            /// through FieldsName.ValorPago uses that text.
            /// </summary>
            public static readonly string ValorPago = "TotalIr";
            public static readonly string CPF = "CPF";
            public static readonly string DataNascimento = "DataNascimento";
        }

        public struct FieldsDescription
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string ObjType = "Objeto";
            public static readonly string DocEntry = "Documento";
            public static readonly string Cardcode = "Cod.PN";
            public static readonly string CardName = "Nome.PN";
            public static readonly string ValorPago = "Valor Pago";
            public static readonly string CPF = "CPF";
            public static readonly string DataNascimento = "DataNascimento";
        }

        public int Entidade { get; set; }
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public string Cardcode { get; set; }
        public string CardName { get; set; }
        public decimal ValorPago { get; set; }
        public string CPF { get; set; }
        public DateTime DataNascimento { get; set; }
    }

    public class MovimentoDmedRepository : DataReaderRepositoryBase, IMovDmedRepository
    {
        /// <summary>
        /// Filters run in order: model and key only when filtrarPorModelo55e99ComChaveAutenticacao
        /// is true, then Situacao, then CPF. filtrarNotasDeSaidaPorDataDePagamento is only
        /// forwarded to the source service.
        /// </summary>
        public List<DmedMovimento> GetAll(int entidadeId, DateTime dataInicial, DateTime dataFinal, bool filtrarPorModelo55e99ComChaveAutenticacao, bool filtrarNotasDeSaidaPorDataDePagamento)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId, "Entidade");
            var movimentos = this.Resolve<ITodosOsMovimentosDaDmed>().ObterMovimentosDmed(entidade.BusinessPlaceId, dataInicial, dataFinal, filtrarNotasDeSaidaPorDataDePagamento);
            if(filtrarPorModelo55e99ComChaveAutenticacao)
            {
                movimentos = ObterMovimentosModelo55ComChaveAutenticacao(movimentos);
            }
            // A movement whose Situacao equals "02" or "09" is excluded, and so is one with a null
            // or empty Cpf. Of three movements with Situacao "02", "00" and "00", where the last
            // has an empty Cpf, only the second is returned.
            var situacoesNaoConsideradas = new[] { "02", "09" };
            return movimentos.Where(mov => !situacoesNaoConsideradas.Contains(mov.Situacao))
                .Where(mov => !string.IsNullOrEmpty(mov.Cpf)).Select(mov => new DmedMovimento
                {
                    ObjType = mov.ObjType,
                    DocEntry = mov.DocEntry,
                    Nome = mov.Nome,
                    ValorPago = mov.ValorPago,
                    Cpf = mov.Cpf
                }).ToList();
        }

        /// <summary>
        /// A movement passes only if Modelo is exactly "55" or "99" and ChaveAutenticacao is
        /// neither null nor empty; the result is materialised as a list.
        /// </summary>
        private List<DmedMovimentoFiscal> ObterMovimentosModelo55ComChaveAutenticacao(IEnumerable<DmedMovimentoFiscal> movimentos )
        {
            return movimentos.Where(m => (m.Modelo == "55" || m.Modelo == "99") &&
                                         !string.IsNullOrEmpty(m.ChaveAutenticacao)).ToList();
        }
    }
}
