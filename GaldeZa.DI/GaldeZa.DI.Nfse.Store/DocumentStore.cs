/*
 * Writes NFSe results back onto a document's header table: the link URL into U_TX_QueryPrint and,
 * when SaveNumDfe is set, the serial number into U_TX_NDfe. Each write is a separate SQL UPDATE
 * keyed by DocEntry and runs in its own try block, so a failure in one does not stop the other.
 * Errors are collected into one message and thrown together after both attempts.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using Obberel.DI.SqlDialects;
using System;
using System.Data.SqlClient;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Nfse.Store
{
    public class DocumentStore
    {
        private const int MUNICIPIO_JOINVILLE_SC = 4209102;
        private const string CAMPO_NUMERO_FISCAL_ELETRONICO = "TX_NDfe";
        private const string CAMPO_LINK_NFSE = "TX_QueryPrint";

        public void AtualizarCampos(Entidade entity, SettingEntityEnv setting, Doc doc, string url)
        {
            // This is true only when VisualizarImpNfseViaLink is set and the provider's IBGE code
            // equals MUNICIPIO_JOINVILLE_SC. It is used only in the guard below.
            var visualizarImpNfseQrCode = setting.VisualizarImpNfseViaLink && doc.IbgePrestador == MUNICIPIO_JOINVILLE_SC;

            // Returns without touching the database when there is no URL, SaveNumDfe is off and
            // the link-view case does not apply.
            if (string.IsNullOrEmpty(url) && !setting.SaveNumDfe && !visualizarImpNfseQrCode)
            {
                return;
            }

            // The header table is "O" plus the suffix for the document type, resolved to a full
            // table name in the entity's company database.
            var sufix = DocumentObjectType.GetTableNameSufix((eDocumentObjectType)doc.DocType);
            var msg = string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    // Single quotes in the URL are doubled so the value stays inside the SQL
                    // string literal; for example, a'b becomes a''b. DocEntry is also compared as
                    // a quoted literal.
                    string sql = "UPDATE " + entity.CompanyDb.TblFullName("O" + sufix) + " SET " + "U_TX_QueryPrint".Quote() + $" = '{url.Replace("'", "''")}' " +
                          string.Format("WHERE {0} = '{1}'", "DocEntry".Quote(), doc.DocEntry);

                    Connection.Instance.SqlServerExecute(sql, null);
                }
                catch (Exception ex)
                {
                    msg += $"Erro ao atualizar o campo de usuário {CAMPO_LINK_NFSE}.\n" + ex.Message;
                }
            }

            if (setting.SaveNumDfe)
            {
                try
                {
                    // SerialNfse is turned into text by interpolation first, then its quotes are
                    // doubled in the same way.
                    string sql = "UPDATE " + entity.CompanyDb.TblFullName("O" + sufix) + " SET " + "U_TX_NDfe".Quote() + $" = '{$"{doc.SerialNfse}".Replace("'", "''")}' " +
                          string.Format("WHERE {0} = '{1}'", "DocEntry".Quote(), doc.DocEntry);

                    Connection.Instance.SqlServerExecute(sql, null);
                }
                catch (Exception ex)
                {
                    msg += $"\nErro ao atualizar o campo de usuário {CAMPO_NUMERO_FISCAL_ELETRONICO}.\n" + ex.Message;
                }
            }

            // The combined message goes through SafeTrim before it is thrown. When only the second
            // update failed, the message starts with the \n from that error text.
            if (!string.IsNullOrEmpty(msg))
            {
                throw new Exception(msg.SafeTrim());
            }
        }
    }
}
