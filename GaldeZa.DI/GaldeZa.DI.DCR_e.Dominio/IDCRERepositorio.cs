/*
 * Data access for DCR-e parent items: listing all or by date range, fetching by number and entity,
 * an existence check by item code and entity, and save, update and remove. Other methods build
 * TableQuery objects per company database for parent items and for child items of a
 * TipoItemFilhoEnum kind, load children and entry notes into a given parent, check an item's
 * structure and write a DCR-e number onto an item. It also exposes settable dcreItemPai and
 * quantLinhasRegistro state.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.DCR_e.Dominio
{
    /// <summary>
    /// Contrato para manipulação de dados
    /// </summary>
    public interface IDcreRepositorio
    {
        List<DCREItemPai> ObterTodosDCREItemPais();
        TableQuery ObterTableQueryDCREItemPai(string companyDB);
        void CarregarDCREItensFilhosENotasEntradas(DCREItemPai dcreEItemPai, string companyDB, string itemCode);
        TableQuery ObterTableQueryItens(string companyDB, TipoItemFilhoEnum tipoItem);
        void SalvarDCREItemPai(DCREItemPai dcreEItemPai);
        void AtualizarDCREItemPai(DCREItemPai dcreEItemPai);
        void RemoverDCREItemPai(DCREItemPai dcreEItemPai);

        DCREItemPai dcreItemPai { get; set; }
        decimal quantLinhasRegistro { get; set; }

        void VerificarSeItemEEstrutura(string companyDB, string itemCode);
        List<DCREItemPai> ObterTodosDCREItemPaisPor(DateTime dataInicial, DateTime dataFinal);
        void AtualizarNumeroDCREItem(string companyDB, string itemCode, string numeroDCRE);
        bool VerificarExisteDcrePor(string codigoItem, int entidadeId);
        DCREItemPai ObterDcreItemPaiPor(string numeroDcre, int entidadeId);
    }
}
