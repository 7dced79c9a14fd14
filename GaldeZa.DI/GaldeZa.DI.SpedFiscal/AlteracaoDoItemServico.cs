/*
 * Reads item changes for a company database and period through a repository and copies each one
 * into a new AlteracaoItem object; it also deletes period records and the items attached to them.
 * The repository is created once per service instance and only ObterItens uses it. The other
 * methods go straight through DBTaxOne or the record's own Remove.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.SpedFiscal
{
    public class AlteracaoDoItemServico
    {
        private IAlteracaoDeItensReporitorio _repositorio;

        public AlteracaoDoItemServico()
        {
            _repositorio = new AlteracaoDeItensReporitorio();
        }

        public List<AlteracaoItem> ObterItens(string pCompanyDb, DateTime dataInicio, DateTime dataFim)
        {
            // Id and AlteracaoItemPeriodoId are not copied below, so the returned items keep
            // whatever a freshly created object holds for them. An empty query result gives an
            // empty list.
            var itensDoBanco = _repositorio.ObterItens(pCompanyDb, dataInicio, dataFim);

            var itens = new List<AlteracaoItem>();

            foreach (var item in itensDoBanco)
            {
                var flatItem = DBTaxOne.CreateObject<AlteracaoItem>();
                flatItem.ItemCode = item.ItemCode;
                flatItem.CodigoAnterior = item.CodigoAnterior;
                flatItem.DescricaoAtual = item.DescricaoAtual;
                flatItem.DescricaoAnterior = item.DescricaoAnterior;
                flatItem.DataInicial = item.DataInicial;
                flatItem.DataFinal = item.DataFinal;
                itens.Add(flatItem);
            }

            return itens;
        }

        public List<AlteracaoItemPeriodo> ObterTodasAlteracoesItemPeriodos()
        {
            return DBTaxOne.GetAll<AlteracaoItemPeriodo>();
        }

        public void RemoverFilhosItens(int alteracaoItemPeriodoID)
        {
            foreach (var item in DBTaxOne.GetAll<AlteracaoItem>(new KeyValuePair<string, object>(AlteracaoItem.FieldsName.AlteracaoItemPeriodoId, alteracaoItemPeriodoID)))
            {
                item.Remove();
            }
        }
        public void RemoverAlteracaoItemPeriodo(AlteracaoItemPeriodo alteracaoItemPeriodo)
        {
            alteracaoItemPeriodo.Remove();
        }
    }
}
