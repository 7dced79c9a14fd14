/*
 * Imports adjustment-of-assessment movements from an Excel file and saves them inside a single
 * transaction. The public import method reads the first table of the workbook and checks each row
 * with the private row check. It copies every column into the one caller-supplied movement object,
 * saves it with Add, and completes the transaction after the last row. Derived fields (the SEFAZ
 * adjustment code, the tax type and the operation indicator) come from repositories that are
 * resolved once before the loop. A validation failure throws and stops the import part-way, so the
 * transaction is left uncompleted.
 */
using System;
using System.Data;
using System.Linq;

using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Excel;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.ApuracaoAjuste;
using GaldeZa.Dominio.ConfiguracoesGerais.Impostos;
using GaldeZa.Ecf.UI;
using GaldeZa.Infra.FilesHelpers.Extensoes;

namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>
    /// Has no fields: each call resolves its own repositories and opens its own transaction, so one
    /// instance can serve several imports.
    /// </summary>
    public class AjusteApuracaoServicoImportacaoExcel
    {
        /// <summary>
        /// The same movement instance is overwritten and saved once per row, so after the call it
        /// holds the values of the last imported row. Every property set here is reassigned on each
        /// pass, so none of them carries over from the previous row. A workbook with no table
        /// returns before anything is saved.
        /// </summary>
        public void ImportarAjutesDeApuracaoExcel(string arquivoParaImportacao, ref AjusteApuracaoMovimento movimentoApuracao)
        {
            // Resolved once, before the transaction and the loop, so every row reuses the same
            // three lookups; the null-conditional calls further down allow for any of them being
            // null.
            var todosOsAjustesDeApuracaoUF = this.Resolve<ITodosOsAjustesDeApuracaoUF>();
            var todosOsImpostos = this.Resolve<ITodosOsImpostos>();
            var todosOsAjustesDeApuracao = this.Resolve<ITodosOsAjustesDeApuracao>();

            // Every Add in the loop runs inside this transaction. Complete is reached only when
            // all rows pass, so an exception on a later row leaves the earlier Adds in an
            // uncompleted transaction.
            using (var trans = Obberel.DI.TransManager.GetTrans("default", true))
            {
                var leitorExcel = new ImportadorDeExcel();
                // Only the first table returned by the reader is imported; any further tables are
                // ignored.
                var tabela = leitorExcel.LeituraDeArquivoExcel(arquivoParaImportacao, false).FirstOrDefault();
                if (tabela == null) return;

                // i is zero-based and goes to the validation only to number the row in its error
                // message.
                for (int i = 0; i < tabela.Rows.Count; i++)
                {
                    var linha = tabela.Rows[i];

                    // Runs before any field is copied, so a rejected row never reaches Add, and
                    // the rows after it are not read.
                    ValidarLinha(linha, i);

                    movimentoApuracao.Entidade = linha.ObterStringParaInt(AjusteApuracaoMovimento.FieldsName.Entidade);
                    movimentoApuracao.Imposto = linha.ObterStringParaInt(AjusteApuracaoMovimento.FieldsName.Imposto);
                    movimentoApuracao.PeriodoApuracao = linha.ObterStringParaInt(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao);
                    movimentoApuracao.AjusteApuracao = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.AjusteApuracao);
                    movimentoApuracao.ModeloFiscal = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.ModeloFiscal);
                    // Enum-backed columns pass a final argument of 0 here and -1 for the ISS and
                    // collection-document fields.
                    movimentoApuracao.OrigemProcessoFiscalId =
                        linha.ObterValorDeEnum<OrigemProcessoFiscal, OrigemProcessoFiscalEnum>(
                            AjusteApuracaoMovimento.FieldsName.OrigemProcessoFiscalId,
                            0);
                    movimentoApuracao.TipoProcessoFiscalId =
                        linha.ObterValorDeEnum<TipoProcessoFiscal, TipoProcessoFiscalEnum>(
                            AjusteApuracaoMovimento.FieldsName.TipoProcessoFiscalId,
                            0);
                    movimentoApuracao.TipoObrigacaoIssId =
                        linha.ObterValorDeEnum<TipoObrigacaoIss, TipoObrigacaoIssEnum>(
                            AjusteApuracaoMovimento.FieldsName.TipoObrigacaoIssId,
                            -1);
                    movimentoApuracao.TipoDeducaoApuracaoIssId =
                        linha.ObterValorDeEnum<TipoDeducaoApuracaoIss, TipoDeducaoApuracaoIssEnum>(
                            AjusteApuracaoMovimento.FieldsName.TipoDeducaoApuracaoIssId,
                            -1);
                    movimentoApuracao.DocEntry = linha.ObterStringParaInt(AjusteApuracaoMovimento.FieldsName.DocEntry);
                    movimentoApuracao.AliqImposto = linha.ObterValorDecimal(AjusteApuracaoMovimento.FieldsName.AliqImposto);
                    movimentoApuracao.BaseImposto = linha.ObterValorDecimal(AjusteApuracaoMovimento.FieldsName.BaseImposto);
                    movimentoApuracao.GIA = linha.ObterStringParaInt(AjusteApuracaoMovimento.FieldsName.GIA);
                    movimentoApuracao.ValorIcmsDevido = linha.ObterValorDecimal(AjusteApuracaoMovimento.FieldsName.ValorIcmsDevido);
                    movimentoApuracao.ValorOutros = linha.ObterValorDecimal(AjusteApuracaoMovimento.FieldsName.ValorOutros);
                    movimentoApuracao.NumeroDeclaracao = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.NumeroDeclaracao);
                    movimentoApuracao.ProcessoNumero = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.ProcessoNumero);
                    movimentoApuracao.Item = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.Item);
                    movimentoApuracao.ProcessoComplemento = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.ProcessoComplemento);
                    movimentoApuracao.Complemento = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.Complemento);
                    movimentoApuracao.DataDocumento = linha.ObterStringParaData(AjusteApuracaoMovimento.FieldsName.DataDocumento);
                    movimentoApuracao.NumeroDocumento = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.NumeroDocumento);
                    movimentoApuracao.Serie = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.Serie);
                    movimentoApuracao.SubSerie = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.SubSerie);
                    movimentoApuracao.Valor = linha.ObterValorDecimal(AjusteApuracaoMovimento.FieldsName.Valor);
                    movimentoApuracao.IECentralizadora = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.IECentralizadora);
                    movimentoApuracao.CodigoAutorizacao = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.CodigoAutorizacao);
                    movimentoApuracao.UF = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.UF);
                    movimentoApuracao.IndApuracaoICMSid = linha.ObterStringParaInt(AjusteApuracaoMovimento.FieldsName.IndApuracaoICMSId);
                    movimentoApuracao.ChaveAcesso = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.ChaveAcesso);
                    movimentoApuracao.TipoDado1 = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.TipoDado1);
                    movimentoApuracao.TipoDado2 = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.TipoDado2);
                    movimentoApuracao.TipoDado3 = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.TipoDado3);
                    movimentoApuracao.CodigoMotivoEstornoDAPI = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.CodigoMotivoEstornoDAPI);
                    movimentoApuracao.Participante = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.Participante);
                    movimentoApuracao.DataDocumentoVinculado = linha.ObterStringParaData(AjusteApuracaoMovimento.FieldsName.DataDocumentoVinculado);
                    // Read like the other enum columns but stored in its string form.
                    movimentoApuracao.TipoDocArrecadacao = linha.ObterValorDeEnum<TipoDocArrecadacao, TipoDocArrecadacaoEnum>(
                        AjusteApuracaoMovimento.FieldsName.TipoDocArrecadacao,
                        -1).ToString();
                    movimentoApuracao.NumDocArrecadacaoEstadual = linha.ObterValorStringSemEspacoLateral(AjusteApuracaoMovimento.FieldsName.NumDocArrecadacaoEstadual);
                    movimentoApuracao.ObjType = linha.ObterStringParaInt(AjusteApuracaoMovimento.FieldsName.ObjType);
                    // Falls back to an empty string when the UF repository was not resolved, or
                    // when it has no SEFAZ code for this adjustment and state pair.
                    movimentoApuracao.CodigoAjusteSefaz = todosOsAjustesDeApuracaoUF?.ObterSefaz(movimentoApuracao.AjusteApuracao, movimentoApuracao.UF) ?? string.Empty;
                    // Becomes 0 when the tax repository is missing or when no tax matches the code
                    // read from the Imposto column.
                    movimentoApuracao.TipoImposto = todosOsImpostos?.ObterPor(movimentoApuracao.Imposto)?.Tipo ?? 0;
                    // Uses ObjType, AjusteApuracao and IndApuracaoICMSid already assigned from
                    // this row above, so it must stay after those assignments.
                    movimentoApuracao.IndicadorOperacao = ExtensaoIndOperacao.ObterIndOperacaoPorTipoObjeto(
                        movimentoApuracao.ObjType,
                        movimentoApuracao.AjusteApuracao,
                        movimentoApuracao.IndApuracaoICMSid,
                        todosOsAjustesDeApuracao);

                    // Saves the current field values; the next row then overwrites the same
                    // object.
                    movimentoApuracao.Add();
                }
                // Also reached for a table with zero rows, which completes the transaction with
                // nothing added.
                trans.Complete();
            }
        }

        /// <summary>
        /// Rejects a row that names a document (DocEntry non-zero) without its object type (ObjType
        /// zero); a row with both zero, or both filled, passes. Example: the row at i = 2 with
        /// DocEntry 15 and ObjType 0 throws, and the message cites "Linha [3]".
        /// </summary>
        private void ValidarLinha(DataRow linha, int i)
        {
            var nomeCampoDocEntry = AjusteApuracaoMovimento.FieldsName.DocEntry;
            var nomeCampoObjType = AjusteApuracaoMovimento.FieldsName.ObjType;
            var docEntry = linha.ObterStringParaInt(nomeCampoDocEntry);
            var objtype = linha.ObterStringParaInt(nomeCampoObjType);

            if (docEntry != 0 && objtype == 0)
            {
                throw new Exception("Falha de validação ao importar planilha.\n" + 
                                    $"Linha [{i + 1}]: Campo [{nomeCampoObjType}] é obrigatório para linhas que " +
                                    $"tenham o campo [{nomeCampoDocEntry}] preenchido.");
            }
        }
    }
}
