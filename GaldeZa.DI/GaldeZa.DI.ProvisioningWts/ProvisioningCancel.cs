/*
 * Cancels one provisioning document in SAP Business One inside a connection transaction, then
 * marks it canceled in a local history table. The constructor stores the entity, the document key
 * and a draft flag, and CancelSboDocument chooses its path from that flag. A draft is looked up
 * among drafts and removed. An imported document is looked up as a purchase invoice and reversed
 * by adding a cancellation document. Each failed lookup, removal or cancellation throws before
 * Commit, which skips the history update.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sbo;
using TaxOne.Tipos;

namespace GaldeZa.DI.ProvisioningWts
{
    /// <summary>
    /// One instance handles a single document: the constructor sets all three fields once, and
    /// CancelSboDocument and UpdateHistory only read them.
    /// </summary>
    public class ProvisioningCancel
    {
        private readonly Entidade _entidade;
        private readonly int _docEntry;
        /// <summary>
        /// True selects the drafts path for a document not yet imported; false treats _docEntry as
        /// a purchase invoice key.
        /// </summary>
        private readonly bool _isDraft;
        public ProvisioningCancel(Entidade entidade, int docEntry, bool isDraft)
        {
            this._entidade = entidade;
            this._docEntry = docEntry;
            this._isDraft = isDraft;
        }
        /// <summary>
        /// Returns the key SBO reports for the last object added in this company session; on the
        /// invoice path that is the cancellation document added below.
        /// </summary>
        public int CancelSboDocument()
        {
            using (var tran = new ConnTrans())
            {
                // Assegura que a empresa está adicionada na sessão
                SboCompanyService.Instance.AddCompany(_entidade);

                // Recupera Empresa que a sessão foi criada
                var company = SboCompanyService.Instance[_entidade.CompanyDb];
                                                
                // Se o documento ainda não foi importado
                if (_isDraft)
                {
                    // Localiza o documento no Sbo
                    var draft = B1Helper.GetDocument(_docEntry, eDocumentObjectType.oDrafts, _entidade.CompanyDb);

                    // Se não localizou
                    if (!draft.GetByKey(_docEntry.To<int>()))
                    {
                        // Lança uma exceção
                        throw new Exception(string.Format("Não encontrado Documento [{0}], Número [{1}] na Empresa [{2}]"
                            , DocumentObjectType.GetName(eDocumentObjectType.oDrafts)
                            , _docEntry
                            , _entidade.CompanyDb));
                    }

                    // Exclui o registro
                    var result = draft.Remove();

                    // Se a exclusão falhou
                    if (!result)
                    {
                        throw new Exception("Erro na tentativa de exclusão do esboço\n"
                            + string.Format("[{0}]-[{1}"
                            , company.GetLastErrorCode()
                            , company.GetLastErrorDescription()));
                    }
                }
                else
                {
                    // Localiza o documento no Sbo
                    var invoice = B1Helper.GetDocument(_docEntry, eDocumentObjectType.oPurchaseInvoices, _entidade.CompanyDb);

                    // Se não localizou
                    if (!invoice.GetByKey(_docEntry.To<int>()))
                    {
                        // Lança uma exceção
                        throw new Exception(string.Format("Não encontrado Documento [{0}], Número [{1}] na Empresa [{2}]"
                            , DocumentObjectType.GetName(eDocumentObjectType.oPurchaseInvoices)
                            , _docEntry
                            , _entidade.CompanyDb));
                    }

                    // Recupera o documento de nota fiscal de saída
                    var document = (company.GetBusinessObject(((BoObjectTypes)eDocumentObjectType.oPurchaseInvoices.To<int>())) as Documents);

                    // Se o documento do SBO existe
                    if (document != null && document.GetByKey(invoice.DocEntry))
                    {
                        // Cria um documento de cancelamento
                        var documentCancel = document.CreateCancellationDocument();

                        // Se falhar exibe o erro
                        if (documentCancel == null)
                        {
                            // A null result counts as a failure and is reported with the company's
                            // last error code and description.
                            throw new Exception("Erro na tentativa de cancelamento no SAP\n"
                                + string.Format("[{0}]-[{1}"
                                , company.GetLastErrorCode()
                                , company.GetLastErrorDescription()));
                        }

                        // Executa o cancelamento
                        if (documentCancel.Add() != 0)
                        {
                            // Add returns 0 on success; any other value throws, so Commit and the
                            // history update are skipped.
                            throw new Exception("Erro na tentativa de cancelamento no SAP\n"
                                + string.Format("[{0}]-[{1}"
                                , company.GetLastErrorCode()
                                , company.GetLastErrorDescription()));
                        }
                    }
                }

                // Reached only when the chosen path finished without throwing; if the purchase
                // invoice business object is null or its GetByKey fails, nothing is cancelled but
                // this line still runs.
                tran.Commit();

                // The history update comes after Commit through a separate SqlServerQuery call,
                // keyed by the same document entry and this entity's ID.
                UpdateHistory(this._docEntry);

                return company.GetNewObjectKey().To<int>();
            }
        }

        /// <summary>
        /// Sets Canceled to 'Y' on the ProvisioningWtDocument row matching the document entry and
        /// entity ID; both numbers are formatted straight into the statement text.
        /// </summary>
        private void UpdateHistory(int docEntry)
        {
            // Monta o sql do history
            string command = string.Format(
                @"Update ""ProvisioningWtDocument"" Set ""Canceled"" = 'Y' Where ""DocEntry"" = {0} And ""EntityId"" = {1} ", docEntry, _entidade.ID);
            // Atualiza o banco
            Connection.Instance.SqlServerQuery(command);
        }
    }
}
