/*
 * Imports the Bloco G text files of a folder into one BlocoGPeriodo and checks its codes against a
 * company database. ImportFromFolder sorts the .txt files by their first line and passes each to
 * FillClassFromFile, where a FileHelpers multi-record engine types every '|'-delimited line
 * through GetRecordSelectorBlocoG. FillBlocoGPeriodo then picks the file's kind from its first
 * record, deletes what the period holds of that kind, rebuilds it with the matching Fill method
 * and saves the period. Movement lines look up their asset by code in Items, so the assets must be
 * there before the movement file is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.Tipos;
using BlocoGPlanoContas = GaldeZa.DI.SpedFiscal.BlocoGImport.BlocoGPlanoContas;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport.DataImport
{
    /// <summary>
    /// One instance serves one period: every Fill method adds to the lists of _blocoGPeriodo, and
    /// the validation methods read those same lists after an import.
    /// </summary>
    public class BlocoGImportService
    {
        private readonly BlocoGPeriodo _blocoGPeriodo;

        public BlocoGImportService(BlocoGPeriodo pBlocoGPeriodo)
        {
            _blocoGPeriodo = pBlocoGPeriodo;
        }

        /// <summary>
        /// The record selector must be set before ReadFile so each line is typed by its second
        /// field; records come back in file order, which the Fill methods depend on.
        /// </summary>
        private void FillClassFromFile(string pFullPath)
        {
            FileHelpers.MultiRecordEngine engine = GetEngineBlocoG();
            engine.RecordSelector = GetRecordSelectorBlocoG;

            object[] file = engine.ReadFile(pFullPath);
            FillBlocoGPeriodo(file);
        }

        private void SaveBlocoGPeriodo()
        {
            DBGaldeZa.Save(_blocoGPeriodo);
        }

        /// <summary>
        /// Only the first record decides the kind of file. An empty file, or one opening with any
        /// other record such as 0305 or G110, is parsed but changes and saves nothing.
        /// </summary>
        private void FillBlocoGPeriodo(object[] file)
        {
            if (file.FirstOrDefault() is BlocoG_0300_BensAtivoImob) // Itens
            {
                RemoverAnteriores(_blocoGPeriodo.Items);
                FillItem0300(file);
                SaveBlocoGPeriodo();
            } 
            else if (file.FirstOrDefault() is BlocoG_0500_PlanoDeContas) // Plano de Contas
            {
                RemoverAnteriores(_blocoGPeriodo.PlanoContas);
                FillPlanoContas0500(file);
                SaveBlocoGPeriodo();
            }
            else if (file.FirstOrDefault() is BlocoG_0600_CentroCusto)  // Centros de Custo
            {
                RemoverAnteriores(_blocoGPeriodo.CentroCustos);
                FillCentroCusto0600(file);
                SaveBlocoGPeriodo();
            } 
            else if (file.FirstOrDefault() is BlocoG_G001)  // Todo o resto do bloco
            {
                // A movement file replaces the movements of every item in the period, including
                // items the file never mentions.
                _blocoGPeriodo.Items.ForEach(v => RemoverAnteriores(v.Movimentos));
                FillMovimento(file);
                SaveBlocoGPeriodo();
            }
        }

        /// <summary>
        /// O arquivo traz de novo tudo o que a importação anterior gravou dele: os registros que o período já tem saem do banco e da lista.
        /// Depois do Save eles já estão gravados; marcados como novos, o Save seguinte os incluiria outra vez, com mais um período.
        /// </summary>
        private static void RemoverAnteriores<T>(List<T> registros) where T : TableAdapter, new()
        {
            registros.SetState(eState.Removed);
            DBGaldeZa.SaveLines(registros);
            registros.Clear();
        }

        /// <summary>
        /// Rebuilds PlanoContas with one entry per line that is not skipped; the entry is filled
        /// only when the line is a 0500 record.
        /// </summary>
        private void FillPlanoContas0500(object[] file)
        {
            var i = new BlocoGPlanoContas();
            foreach (var line in file)
            {
                if (RegistroIgnorado(line))
                    continue;

                // The lambda writes into the captured local i, the same object that is added just
                // below.
                ExecThisIfNotNull(line, (BlocoG_0500_PlanoDeContas t) =>
                {
                    i.DataInclusao = t.DataInclusao;
                    i.CodigoNatureza = t.CodigoNatureza;
                    i.IndicadorTipoConta = t.IndicadorTipoConta;
                    i.NivelConta = t.NivelConta;
                    i.CodigoConta = t.CodigoConta;
                    i.NomeConta = t.NomeConta;
                });
                
                _blocoGPeriodo.PlanoContas.Add(i);
                i = new BlocoGPlanoContas();
            }
        }
        /// <summary>
        /// movimento carries the movement being built across lines: a G125 opens it, a G130 adds
        /// its document, and either the G125 itself or a later G140 attaches it to its item. Each
        /// G130 and G140 must therefore follow its own G125.
        /// </summary>
        private void FillMovimento(object[] file)
        {
            BlocoGMovimento movimento = new BlocoGMovimento();
            for (int i = 0; i < file.Length; i++)
            {
                if (RegistroIgnorado(file[i]))
                    continue;

                // Sets the period's dates and output totals; a later G110 would overwrite them.
                if (ExecThisIfNotNull(file[i], (BlocoG_G110_AtivoPermanente t) =>
                 {
                     _blocoGPeriodo.DataInicio = t.DataInicial;
                     _blocoGPeriodo.DataFim = t.DataFinal;
                     _blocoGPeriodo.ValorSomatorioSaidas = t.ValorSomatorioSaidasTributadas;
                     _blocoGPeriodo.ValorTotalSaidas = t.ValorTotalSaidas;
                 })) continue;


                var lineG125 = file[i] as BlocoG_G125_MovimentoDeBem;
                if (lineG125 != null)
                {
                    // Each G125 discards whatever the previous one left unattached.
                    movimento = new BlocoGMovimento();
                    var item = _blocoGPeriodo.Items.FirstOrDefault(v => v.CodigoItem == lineG125.CodIndBem);
                    // A G125 whose asset code is not in Items is dropped; its later G130 and G140
                    // lines then fill a movement with no item id set.
                    if (item == null)
                        continue;

                    movimento.BlocoGItemId = item.Id;
                    movimento.DataMovimento = lineG125.DataMovimentacao;
                    movimento.TipoMovimento = lineG125.TipoMovimentacao;
                    movimento.ValorIcmsOperacaoPropria = lineG125.ValorIcmsOperacaoPropria;
                    movimento.ValorIcmsStOperacaoPropria = lineG125.ValorIcmsOperacaoSt;
                    movimento.ValorIcmsFrete = lineG125.ValorIcmsOperacaoFrete;
                    movimento.ValorIcmsDifAliq = lineG125.ValorIcmsDiferencialAliquota;
                    movimento.NumeroParcela = lineG125.NumeroParcela;
                    movimento.ValorParcela = lineG125.ValorParcelaIcms;

                    // ExisteRegistroFilho is true for types outside IM, IA and MC, so such a
                    // movement is stored at once and a fresh one started; for IM, IA or MC it
                    // stays open for its G130 and G140 lines.
                    if (ExisteRegistroFilho(lineG125.TipoMovimentacao))
                    {
                        var item2 = _blocoGPeriodo.Items.FirstOrDefault(v => v.Id == movimento.BlocoGItemId);
                        if (item2 != null)
                        {
                            item2.Movimentos.Add(movimento);
                        }
                        movimento = new BlocoGMovimento();
                    }

                    continue;
                }


                // G126 lines are matched only so the loop moves on; none of their values are kept.
                if (ExecThisIfNotNull(file[i], (BlocoG_G126_OutrosCreditos lineG126) =>
                {
                }))  continue;


                // Document data goes onto the open movement; nothing is stored yet.
                if (ExecThisIfNotNull(file[i], (BlocoG_G130_IdentificacaoDocFiscal lineG130) => {
                    movimento.IndEmitNf = lineG130.IndEmit;
                    movimento.CodigoParceiroNf = lineG130.CodParticipante;
                    movimento.ModeloNf = lineG130.CodModelo;
                    movimento.SerieNf = lineG130.Serie;
                    movimento.NumeroNf = lineG130.NumeroDocumento;
                    movimento.ChaveNf = lineG130.ChaveNfe;
                    movimento.DataNf = lineG130.DataDocumento;
                })) continue;


                // G140 completes the movement: it is added to its item and a fresh one is started
                // by reassigning the captured local, so the next line sees the new object.
                if (ExecThisIfNotNull(file[i], (BlocoG_G140_IdentificacaoDocFiscal lineG140) =>
                {
                    movimento.NumeroSequencialItemDocFiscal = lineG140.NumeroSeqItem;
                    movimento.CodigoBemDocFiscal = lineG140.CodigoItem;

                    var item = _blocoGPeriodo.Items.FirstOrDefault(v => v.Id == movimento.BlocoGItemId);
                    if (item != null)
                    {
                        item.Movimentos.Add(movimento);
                        movimento = new BlocoGMovimento();
                    }
                })) continue;
            }
        }

        /// <summary>
        /// Returns true when the type is not in Consts.TipoMovimentoG125ComRegistroFilho; "IA"
        /// gives false. The comparison is exact and case-sensitive.
        /// </summary>
        private static bool ExisteRegistroFilho(string pTipoMovimentacao)
        {
            return (!Consts.TipoMovimentoG125ComRegistroFilho.Contains(pTipoMovimentacao));
        }

        /// <summary>
        /// Rebuilds CentroCustos in the same way: one entry per line that is not skipped, filled
        /// only when the line is a 0600 record.
        /// </summary>
        private void FillCentroCusto0600(object[] file)
        {
            var i = new BlocoGCentroCusto();
            foreach (var line in file)
            {
                if (RegistroIgnorado(line))
                    continue;

                ExecThisIfNotNull(line, (BlocoG_0600_CentroCusto t) =>
                {
                    i.DataInclusao = t.DataInclusao;
                    i.CentroCustoCodigo = t.CodigoCentroCusto;
                    i.CentroCustoNome = t.NomeCentroCusto;
                });

                _blocoGPeriodo.CentroCustos.Add(i);
                i = new BlocoGCentroCusto();
            }
        }

        /// <summary>
        /// Rebuilds Items from a 0300 file. A 0300 whose IdentTipoMercadoria is not "1" is stored
        /// at once; one with "1" stays pending in i until the next line that is not a 0300 stores
        /// it, and that line fills it when it is a 0305.
        /// </summary>
        private void FillItem0300(object[] file)
        {
            var i = new BlocoGItem();
            foreach (var line in file)
            {
                if (RegistroIgnorado(line))
                    continue;
                
                if (ExecThisIfNotNull(line, (BlocoG_0300_BensAtivoImob line0300) =>
                {
                    i.CodigoItem = line0300.CodIndividualizadoBem;
                    i.NomeItem = line0300.DescricaoItem;
                    i.CodigoBemPrincipal = line0300.CodBemPrincipal;
                    i.ContaContabil = line0300.CodCta0500;
                    i.TipoMercadoria = line0300.IdentTipoMercadoria;
                    i.NumeroParcelas = line0300.NumParcelas;

                    // return leaves only the lambda; ExecThisIfNotNull still reports a match, so
                    // the loop continues with i still pending.
                    if (ExisteRegistro0305(line0300))
                        return;

                    _blocoGPeriodo.Items.Add(i);
                    i = new BlocoGItem();
                }))
                    continue;

                ExecThisIfNotNull(line, (BlocoG_0305_InfoUtilizacaoBem line0305) =>
                {
                    i.CentroCustoCodigo = line0305.CodCentroCusto0600;
                    i.DescricaoFuncaoBem = line0305.DescricaoFuncaoBem;
                    i.VidaUtilMeses = line0305.VidaUtilBemMeses;
                });

                // Stores the pending item, or an empty one if no 0300 preceded this line.
                _blocoGPeriodo.Items.Add(i);
                i = new BlocoGItem();
            }
        }
        /// <summary>
        /// True only when IdentTipoMercadoria is exactly "1", the case in which FillItem0300 waits
        /// for a 0305 line.
        /// </summary>
        private bool ExisteRegistro0305(BlocoG_0300_BensAtivoImob line0300)
        {
            return line0300.IdentTipoMercadoria == "1";
        }

        /// <summary>
        /// G001, 9900 and 9990 carry no data for the period; G990 is not in this list.
        /// </summary>
        private bool RegistroIgnorado(object line)
        {
            if (line is BlocoG_G001)
                return true;

            if (line is BlocoG_9900)
                return true;

            if (line is BlocoG_9990)
                return true;

            return false;
        }

        /// <summary>
        /// Runs the action only when line is of type TT and reports whether it was, which lets
        /// callers chain type checks with continue.
        /// </summary>
        private bool ExecThisIfNotNull<TT>(object line, Action<TT> execThis) where TT : class
        {
            var vr = line as TT;
            if (vr == null)
                return false;

            execThis(vr);
            return true;
        }

        /// <summary>
        /// The whole folder runs in one TransManager scope: Complete is reached only when every
        /// file has been read and Items is not empty, and any exception leaves the scope before it.
        /// </summary>
        public void ImportFromFolder(string pDirectoryName)
        {
            using (TransManager trans = TransManager.GetTrans())
            {
                var di = new DirectoryInfo(pDirectoryName);
                // Files are ordered by their first line, which starts with the record type:
                // "|0300|..." sorts before "|0500|", "|0600|" and "|G001|", so items exist before
                // movements look them up.
                var fileList = di.GetFiles("*.txt").OrderBy(v => {
                    return new StreamReader(v.FullName).ReadLine();
                }).ToList();

                try
                {
                    foreach (var f in fileList)
                        FillClassFromFile(f.FullName);

                    // Checked once every file is processed, against Items as it stands at that
                    // point.
                    if (_blocoGPeriodo.Items.IsEmpty())
                        throw new Exception("Não há itens no Bloco G");
                }
                catch (Exception ex)
                {
                    // Every failure, including the empty-items check, is rethrown as a plain
                    // Exception whose text includes the original message.
                    throw new Exception(string.Format("Verifique se os arquivos que estão sendo importados estão corretos. Erro: {0}", ex.Message));
                }

                trans.Complete();
            }
        }

        /// <summary>
        /// Takes the type from the text between the first and second bar: "|G125|..." splits into
        /// "", "G125", ..., so values[1] is "G125". Lines with no second field, and types not
        /// listed, give null.
        /// </summary>
        private static Type GetRecordSelectorBlocoG(FileHelpers.MultiRecordEngine engine, string recordString)
        {
            var values = recordString.Split("|".ToCharArray().First());
            if (values.Length <= 1)
                return null;

            var recType = values[1];
            switch (recType)
            {
                case "0300":
                    return typeof(BlocoG_0300_BensAtivoImob);
                case "0305":
                    return typeof(BlocoG_0305_InfoUtilizacaoBem);
                case "0500":
                    return typeof(BlocoG_0500_PlanoDeContas);
                case "0600":
                    return typeof(BlocoG_0600_CentroCusto);
                case "9900":
                    return typeof(BlocoG_9900);
                case "9990":
                    return typeof(BlocoG_9990);
                case "G001":
                    return typeof(BlocoG_G001);
                case "G110":
                    return typeof(BlocoG_G110_AtivoPermanente);
                case "G125":
                    return typeof(BlocoG_G125_MovimentoDeBem);
                case "G126":
                    return typeof(BlocoG_G126_OutrosCreditos);
                case "G130":
                    return typeof(BlocoG_G130_IdentificacaoDocFiscal);
                case "G140":
                    return typeof(BlocoG_G140_IdentificacaoDocFiscal);
                case "G990":
                    return typeof(BlocoG_G990_Encerramento);

            }

            return null;
        }

        /// <summary>
        /// Registers the same thirteen record types that the selector can return.
        /// </summary>
        private FileHelpers.MultiRecordEngine GetEngineBlocoG()
        {
            var engine = new FileHelpers.MultiRecordEngine (
                typeof(BlocoG_0300_BensAtivoImob),
                typeof(BlocoG_0305_InfoUtilizacaoBem),
                typeof(BlocoG_0500_PlanoDeContas),
                typeof(BlocoG_0600_CentroCusto),
                typeof(BlocoG_9900),
                typeof(BlocoG_9990),
                typeof(BlocoG_G001),
                typeof(BlocoG_G110_AtivoPermanente),
                typeof(BlocoG_G125_MovimentoDeBem),
                typeof(BlocoG_G126_OutrosCreditos),
                typeof(BlocoG_G130_IdentificacaoDocFiscal),
                typeof(BlocoG_G140_IdentificacaoDocFiscal),
                typeof(BlocoG_G990_Encerramento)
            );
            return engine;
        }

        /// <summary>
        /// Wraps the database name in brackets and doubles any ']' inside it: "a]b" becomes
        /// "[a]]b]", and null gives "[]".
        /// </summary>
        private static string QuoteDbName(string companyDb)
        {
            return "[" + (companyDb ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles single quotes for a SQL string literal: "a'b" becomes "a''b", and null gives an
        /// empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the distinct ContaContabil codes of the period's items for which the query finds
        /// no row in OACT of the given database. It runs one query per code, and returns an empty
        /// list when there are no items.
        /// </summary>
        public List<string> GetContasInvalidas(string companyDb)
        {
            var retorno = new List<string>();
            var contas = new List<string>();

            if (!_blocoGPeriodo.Items.Any()) return retorno;
            
            contas.AddRange(_blocoGPeriodo.Items.Select(v => v.ContaContabil).Distinct());
            foreach (var conta in contas)
            {
                var sql = "Select top 1 AcctCode from " + QuoteDbName(companyDb) + "..OACT where AcctCode = '" + EscapeSqlValue(conta) + "'";
                // A null or empty scalar counts as a missing code.
                if (string.IsNullOrEmpty(Connection.Instance.SqlExecuteScalar<string>(sql)))
                {
                    retorno.Add(conta);
                }
             }
             return retorno;
         }

         /// <summary>
         /// Runs the same check against OITM for the CodigoBemDocFiscal codes of all movements.
         /// Distinct applies per item, so a code shared by two items is queried twice and can be
         /// reported twice.
         /// </summary>
         public List<string> GetItensInvalidos(string companyDb)
        {
            var retorno = new List<string>();
            var itens = new List<string>();

            if (!_blocoGPeriodo.Items.Any()) return retorno;
            
            foreach (var item in _blocoGPeriodo.Items)
            {
                item.LoadMovimentos();
                itens.AddRange(item.Movimentos.Where(m => !string.IsNullOrEmpty(m.CodigoBemDocFiscal))
                     .Select(v => v.CodigoBemDocFiscal).Distinct());
            }

            foreach (string codigo in itens)
            {
                var sql = "Select top 1 ItemCode from " + QuoteDbName(companyDb) + "..OITM where ItemCode = '" + EscapeSqlValue(codigo) + "'";
                if (string.IsNullOrEmpty(Connection.Instance.SqlExecuteScalar<string>(sql)))
                {
                    retorno.Add(codigo);
                }
            }
             return retorno;
         }

              
    }
}
