/*
 * Rebuilds the DES Vitória tax filing for one entity and period. It reads purchase service
 * invoices from accounts payable and sales service documents from the tax movements, turns them
 * into "taken" and "provided" service records, totals them and saves them.
 * CarregarRegistrosEscrituracao drives the work: it loads the entity into _entidade, deletes the
 * filing's old records, rebuilds both lists and then stores the counts and sums. The entity must
 * be loaded before any loader or SQL helper runs, because those helpers read its company database,
 * business place and CNAE. The SQL is built by string interpolation against the SAP company
 * database, and each query yields a single scalar value.
 */
using LinqToDB;
using LinqToDB.Tools;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Config;
using GaldeZa.DI.DES.DESVitoria.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Nfse;
using GaldeZa.DI.Preferences;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico;
using GaldeZa.Dominio.Sbo.ContasAPagar;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using TaxOne.Ecf.Dominio.Entity;
using TaxOne.Ecf.UI;
using TaxOne.Infra.FonteDeDadosFiscais.ImpostosRetidos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DESVitoria.Infra
{
    public class DESVitoriaServico
    {
        /// <summary>
        /// Filled by DefinirEntidade on each CarregarRegistrosEscrituracao call and then read by
        /// the loaders and SQL helpers, so it holds the entity of the filing most recently loaded
        /// by this instance.
        /// </summary>
        Entidade _entidade;
        readonly MovimentoRepositorio _movimentoRepositorio = new MovimentoRepositorio();
        readonly ITodasNotasDeEntradaDeServico _todasNotasDeEntradaDeServico;
        readonly ITodasAsContasAPagar _todasContasAPagar;
        readonly ITodosOsImpostosRetidosDoDocumento _todosOsImpostosRetidosDoDocumento;
        readonly GaldeZa.Dominio.Sbo.CamposDeUsuarios.ITodosOsCamposDeUsuariosDoSap _todosOsCamposDeUsuariosDoSap;
        /// <summary>
        /// Withheld-tax types kept when reading a document's retentions: both the ISS and ISSF
        /// codes count as service tax here.
        /// </summary>
        private string[] _tipoImpostoServico = new string[] { impostoServico, impostoServicoRetiro };
        const string impostoServico = "ISS";
        const string impostoServicoRetiro = "ISSF";
        /// <summary>
        /// User-defined field that must exist on OPCH before ObterSituacaoDESVitoriaDocumento may
        /// select its U_ column.
        /// </summary>
        private string[] CAMPOS_USUARIO = new string[] { "TX_Situacao_DES_Vitoria" };

        public DESVitoriaServico()
        {
            // Each dependency is resolved once, when the object is built, and the same instance is
            // then used for every filing this object processes.
            _todasNotasDeEntradaDeServico = AppExtentions.Resolve<ITodasNotasDeEntradaDeServico>(this);
            _todasContasAPagar = AppExtentions.Resolve<ITodasAsContasAPagar>(this);
            _todosOsImpostosRetidosDoDocumento = AppExtentions.Resolve<ITodosOsImpostosRetidosDoDocumento>(this);
            _todosOsCamposDeUsuariosDoSap = AppExtentions.Resolve<GaldeZa.Dominio.Sbo.CamposDeUsuarios.ITodosOsCamposDeUsuariosDoSap>(this);
        }

        public void SalvarDESVItoriaEscrituraca(DESVitoriaEscrituracao desVitoriaEscrituracao)
        {
            // After Save, GetByKey is called on the same instance so that it is re-read by its
            // key.
            DBTaxOne.Save(desVitoriaEscrituracao);
            desVitoriaEscrituracao.GetByKey();
        }

        public List<DESVitoriaEscrituracao> ObterEscrituracoesDESVitoria()
        {
            return DBTaxOne.GetAll<DESVitoriaEscrituracao>();
        }

        /// <summary>
        /// The order matters: the entity is needed by the loaders, and the old records must be
        /// removed before new ones are added so the totals below count only this run. An empty
        /// source gives zero counts and zero sums, not an error.
        /// </summary>
        public void CarregarRegistrosEscrituracao(DESVitoriaEscrituracao desVitoriaEscrituracao)
        {
            DefinirEntidade(desVitoriaEscrituracao);
            RemoverRegistrosAnteriores(desVitoriaEscrituracao);
            CarregarRegistrosServicosTomados(desVitoriaEscrituracao);
            CarregarRegistrosServicosPrestados(desVitoriaEscrituracao);

            desVitoriaEscrituracao.QuantidadeItensPrestados = desVitoriaEscrituracao.DESVitoriaServicosPrestados.Count;
            desVitoriaEscrituracao.QuantidadeItensTomados = desVitoriaEscrituracao.DESVitoriaServicosTomados.Count;

            desVitoriaEscrituracao.ValorDeclaracaoServicosPrestados = desVitoriaEscrituracao.DESVitoriaServicosPrestados.Sum(c => c.ValorDocumento);
            desVitoriaEscrituracao.ValorDeclaracaoServicosTomados = desVitoriaEscrituracao.DESVitoriaServicosTomados.Sum(c => c.ValorDocumento);

            // A base-calculation total is kept only for provided services, because the
            // taken-service records never fill ValorBaseCalculo.
            desVitoriaEscrituracao.ValorBaseCalculoServicosPrestados = desVitoriaEscrituracao.DESVitoriaServicosPrestados.Sum(c => c.ValorBaseCalculo);

            desVitoriaEscrituracao.ValorISSRetidoServicosPrestados = desVitoriaEscrituracao.DESVitoriaServicosPrestados.Sum(c => c.ValorISSRetido);
            desVitoriaEscrituracao.ValorISSRetidoServicosTomados = desVitoriaEscrituracao.DESVitoriaServicosTomados.Sum(c => c.ValorISSRetido);

            // The header and its totals are persisted only here, after both lists have been
            // rebuilt.
            desVitoriaEscrituracao.Update();
        }

        private void DefinirEntidade(DESVitoriaEscrituracao desVitoriaEscrituracao)
        {
            _entidade = DBTaxOne.GetByKey<Entidade>(desVitoriaEscrituracao.EntidadeId, "Entidade");
        }

        private void RemoverRegistrosAnteriores(DESVitoriaEscrituracao desVitoriaEscrituracao)
        {
            // Each stored child record is removed first, and then the in-memory lists are cleared.
            // Clearing alone would leave the old rows in storage, and removing alone would leave
            // stale items in the lists that feed the counts and sums.
            desVitoriaEscrituracao.DESVitoriaServicosPrestados.ForEach(c => c.Remove());
            desVitoriaEscrituracao.DESVitoriaServicosTomados.ForEach(c => c.Remove());

            desVitoriaEscrituracao.DESVitoriaServicosPrestados.Clear();
            desVitoriaEscrituracao.DESVitoriaServicosTomados.Clear();
        }

        private void CarregarRegistrosServicosTomados(DESVitoriaEscrituracao desVitoriaEscrituracao)
        {
            // Payables are taken for the filing period and the entity's business place. The same
            // list feeds both the invoice lookup and the installment lines below.
            var contasAPagar = _todasContasAPagar.ObterTodasContasAPagarPorPeriodo(desVitoriaEscrituracao.DataInicial, desVitoriaEscrituracao.DataFinal, _entidade.BusinessPlaceId);            
            // Invoice lines with the same document, partner, tax rate and installment count fall
            // into one group and become one record, with their amounts summed. Lines of the same
            // document that have different rates produce separate records.
            var movimentosServicoEntrada = 
                ObterNotasServicoEntradaComContasAPagar(desVitoriaEscrituracao, contasAPagar)
                    .GroupBy(c => new { c.DocEntry, c.Serial, c.Model, c.SeriesStr, c.DocDate, c.CardCode, c.CardName, c.CPF, c.CNPJ, c.IE, c.ObjType, c.AliqImposto, c.Installmnt })
                    .ToList();

            var linhasContasAPagar = new List<LinhaContasAPagar>();
            contasAPagar.ForEach(c => linhasContasAPagar.AddRange(c.LinhasContasAPagar));

            foreach (var movimentoServicoEntrada in movimentosServicoEntrada)
            {
                var movimento = DBTaxOne.CreateObject<DESVitoriaServicoTomado>();
                
                // Distinct (DocEntry, InvType, DocNum) groups among the payable lines of this
                // invoice. Their count is taken as the number of installments being declared.
                var parcelas            = linhasContasAPagar.Where(c => c.DocEntry == movimentoServicoEntrada.Key.DocEntry && c.InvType == movimentoServicoEntrada.Key.ObjType).GroupBy(c => new { c.DocEntry, c.InvType, c.DocNum }).ToList();
                var parametrosDocumento = new ParametrosDocumentosSAP() { DocEntryDocumento = movimentoServicoEntrada.Key.DocEntry, ObjType = movimentoServicoEntrada.Key.ObjType };
                var impostosRetidos     = _todosOsImpostosRetidosDoDocumento.TodosOsImpostosDoDocumentoPorDocEntry(parametrosDocumento).Where(c => _tipoImpostoServico.Contains(c.TypeIRF)).ToList();
                var empresa             = new EmpresaDoSap() { CompanyDb = _entidade.CompanyDb };

                var situacaoDESVitoria = string.Empty;
                // The existence of the user field is checked for each invoice. When the field is
                // absent, the status stays empty and the status mapping falls back to normal.
                if (_todosOsCamposDeUsuariosDoSap.ExisteCampos(empresa, "OPCH", CAMPOS_USUARIO))
                {
                    situacaoDESVitoria = ObterSituacaoDESVitoriaDocumento(movimentoServicoEntrada.Key.DocEntry, movimentoServicoEntrada.Key.ObjType);
                }

                // Cálculo de base utilizado para rateio.
                var valorAtual            = movimentoServicoEntrada.Sum(c => c.BaseSum) == 0 ? movimentoServicoEntrada.Sum(c => c.U_TotalBL) : movimentoServicoEntrada.Sum(c => c.BaseSum);
                // The installment count is used only when the invoice has more than one
                // installment and matching payable lines exist; otherwise 1. Example: Installmnt 4
                // with 2 payable groups gives 2, so a base of 1000 yields 1000/4*2 = 500.
                var quantidadeParcelasJah = parcelas.Any() && movimentoServicoEntrada.Key.Installmnt > 1 ? parcelas.Count : 1;

                // Descobrir a data correta do pagamento.
                var dataPagamento = ObterDataPagamento(movimentoServicoEntrada.Key.DocEntry, movimentoServicoEntrada.Key.ObjType, desVitoriaEscrituracao.DataInicial, desVitoriaEscrituracao.DataFinal);
                if (string.IsNullOrEmpty(dataPagamento))
                {
                    dataPagamento = ObterDataPagamentoRefer(movimentoServicoEntrada.Key.DocEntry, movimentoServicoEntrada.Key.ObjType, desVitoriaEscrituracao.DataInicial, desVitoriaEscrituracao.DataFinal);
                }

                // An invoice is declared when a payment date falls within the period or when its
                // issue date is on or after the period start. An older invoice with no payment in
                // the period is skipped.
                if (!string.IsNullOrEmpty(dataPagamento) || movimentoServicoEntrada.Key.DocDate >= desVitoriaEscrituracao.DataInicial)
                {
                    movimento.NumeroDocumentoFiscal   = movimentoServicoEntrada.Key.Serial;
                    movimento.ModeloDocumentoFiscal   = movimentoServicoEntrada.Key.Model;
                    movimento.SerieDocumentoFiscal    = movimentoServicoEntrada.Key.SeriesStr;
                    movimento.TipoDocumentoFiscal     = ObterTipoDocumentoFiscal(movimentoServicoEntrada.Key.Model);
                    movimento.NumeroContrato          = string.Empty;
                    movimento.DataEmissaoDocumento    = movimentoServicoEntrada.Key.DocDate;
                    movimento.DataPagamentoDocumento  = dataPagamento;
                    movimento.SituacaoDocumentoFiscal = ObterSituacaoDocumentoTipoEntrada(movimentoServicoEntrada.Sum(c => c.ValorIsento), situacaoDESVitoria);
                    // A rate of zero on the invoice line falls back to the first withheld ISS/ISSF
                    // rate. With no retention, a new ImpostoRetido supplies the TaxRate.
                    movimento.AliqImpostoIncidente    = movimentoServicoEntrada.Key.AliqImposto == 0 ? (impostosRetidos.FirstOrDefault() ?? new ImpostoRetido()).TaxRate : movimentoServicoEntrada.Key.AliqImposto;

                    // The invoice base is spread evenly over the installments and multiplied by
                    // the installments counted for this period. Example: 1200 over 3 installments
                    // with 1 counted gives 400.
                    movimento.ValorDocumento             = (valorAtual / movimentoServicoEntrada.Key.Installmnt) * quantidadeParcelasJah;
                    movimento.ValorGlosaAplicada         = 0;
                    movimento.ValorMaterial              = 0;
                    movimento.ValorSubempreitadaIncluida = 0;
                    // Withheld ISS is apportioned with the same ratio as the document value, so
                    // both stay proportional to the installments declared.
                    movimento.ValorISSRetido             = impostosRetidos.Sum(c => c.TaxSum) / movimentoServicoEntrada.Key.Installmnt * quantidadeParcelasJah;

                    movimento.CNPJPrestador = movimentoServicoEntrada.Key.CNPJ.NoSimbols();
                    movimento.CPFPrestador  = movimentoServicoEntrada.Key.CPF.NoSimbols();

                    movimento.DocEntry = movimentoServicoEntrada.Key.DocEntry;
                    movimento.ObjType  = movimentoServicoEntrada.Key.ObjType;                    

                    desVitoriaEscrituracao.DESVitoriaServicosTomados.Add(movimento);
                }
                
            }
        }

        private string ObterTipoDocumentoFiscal(string modelo)
        {
            return (modelo == "55" || modelo == "99") ? ConstantesDESVitoria.NOTA_FISCAL : ConstantesDESVitoria.NOTA_FISCAL;
        }

        /// <summary>
        /// Returns the latest payment date (TaxDate on OVPM) within the period for payments whose
        /// VPM2 line targets this invoice and object type, formatted dd/MM/yyyy. It returns an
        /// empty string when no such payment exists.
        /// </summary>
        private string ObterDataPagamento(int docEntry, int objType, DateTime dataInicial, DateTime dataFinal)
        {
            var existeConta = $@"
                {(!Connection.Instance.IsHana ? "SET DATEFORMAT YMD;" : string.Empty)}
                select 
	                count(T0.[TaxDate])
                from [{_entidade.CompanyDb}]..[OVPM] T0
                INNER JOIN [{_entidade.CompanyDb}]..[VPM2] T1 ON T1.[DocNum] = T0.[DocEntry]
                where T1.[DocEntry] = {docEntry}
                and T1.[InvType] = {objType}
                and T0.[TaxDate] BetWeen '{dataInicial.ToString("yyyy-MM-dd")}' and '{dataFinal.ToString("yyyy-MM-dd")}' 
            ".ConvertSql();

            // A count runs first so that Max is queried only when at least one row exists. The
            // caller relies on an empty string meaning no payment.
            if (Connection.Instance.SqlExecuteScalar<int>(existeConta) == 0) { return string.Empty; }

            var sql = $@"
                {(!Connection.Instance.IsHana ? "SET DATEFORMAT YMD;" : string.Empty)}
                select 
	                Max(T0.[TaxDate])
                from [{_entidade.CompanyDb}]..[OVPM] T0
                INNER JOIN [{_entidade.CompanyDb}]..[VPM2] T1 ON T1.[DocNum] = T0.[DocEntry]
                where T1.[DocEntry] = {docEntry}
                and T1.[InvType] = {objType}
                and T0.[TaxDate] BetWeen '{dataInicial.ToString("yyyy-MM-dd")}' and '{dataFinal.ToString("yyyy-MM-dd")}' 
            ".ConvertSql();

            return Connection.Instance.SqlExecuteScalar<DateTime>(sql).ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Same result as ObterDataPagamento, but it follows PCH9 from the invoice to its
        /// referenced documents (BaseAbs and ObjType) and takes the latest in-period payment made
        /// against any of them.
        /// </summary>
        private string ObterDataPagamentoRefer(int docEntry, int objType, DateTime dataInicial, DateTime dataFinal)
        {
            string existeConta = $@"
                {(!Connection.Instance.IsHana ? "SET DATEFORMAT YMD;" : string.Empty)}
                select 
	                count(T3.[TaxDate])
                from [{_entidade.CompanyDb}]..[PCH9] T1
                INNER JOIN [{_entidade.CompanyDb}]..[VPM2] T2 ON T1.[ObjType] = T2.[InvType] And T1.[BaseAbs] = T2.[DocEntry]
				INNER JOIN [{_entidade.CompanyDb}]..[OVPM] T3 ON T2.[DocNum] = T3.[DocEntry]
                where T1.[DocEntry] = {docEntry}
                and T3.[TaxDate] BetWeen '{dataInicial.ToString("yyyy-MM-dd")}' and '{dataFinal.ToString("yyyy-MM-dd")}' 

            ".ConvertSql();

            if (Connection.Instance.SqlExecuteScalar<int>(existeConta) == 0) { return string.Empty; }

            string sql = $@"
                {(!Connection.Instance.IsHana ? "SET DATEFORMAT YMD;" : string.Empty)}
                select 
	                Max(T3.[TaxDate])
                from [{_entidade.CompanyDb}]..[PCH9] T1
                INNER JOIN [{_entidade.CompanyDb}]..[VPM2] T2 ON T1.[ObjType] = T2.[InvType] And T1.[BaseAbs] = T2.[DocEntry]
				INNER JOIN [{_entidade.CompanyDb}]..[OVPM] T3 ON T2.[DocNum] = T3.[DocEntry]
                where T1.[DocEntry] = {docEntry}
                and T3.[TaxDate] BetWeen '{dataInicial.ToString("yyyy-MM-dd")}' and '{dataFinal.ToString("yyyy-MM-dd")}' 
            ".ConvertSql();

            return Connection.Instance.SqlExecuteScalar<DateTime>(sql).ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Reads the invoice's DES Vitória status user field from OPCH, with 0 when the field is
        /// null. The caller only invokes it after confirming that the field exists.
        /// </summary>
        private string ObterSituacaoDESVitoriaDocumento(int docEntry, int objType)
        {
            var sql = $@"
                select 
	                isnull([U_TX_Situacao_DES_Vitoria], 0)
                from [{_entidade.CompanyDb}]..[OPCH] T0
                where T0.[DocEntry] = {docEntry}
                and T0.[ObjType] = {objType}
            ".ConvertSql();

            return Connection.Instance.SqlExecuteScalar<string>(sql);
        }

        /// <summary>
        /// An exempt ISS amount takes precedence over any user-set status. Codes "1" to "5" map to
        /// judicial deposit, immune, already taxed, court injunction and not applicable, and any
        /// other value, including an empty string or "0", gives normal.
        /// </summary>
        private string ObterSituacaoDocumentoTipoEntrada(decimal valorIssIsentas, string situacaoFiscalDESVitoria)
        {
            if (valorIssIsentas > 0)
            {
                return ConstantesDESVitoria.ISENTO;
            }
            else if (situacaoFiscalDESVitoria.Equals("1"))
            {
                return ConstantesDESVitoria.DEPOSITO_JUDICIAL;
            }
            else if (situacaoFiscalDESVitoria.Equals("2"))
            {
                return ConstantesDESVitoria.IMUNE;
            }
            else if (situacaoFiscalDESVitoria.Equals("3"))
            {
                return ConstantesDESVitoria.JA_TRIBUTADA;
            }
            else if (situacaoFiscalDESVitoria.Equals("4"))
            {
                return ConstantesDESVitoria.LIMINAR_JUDICIAL;
            }
            else if (situacaoFiscalDESVitoria.Equals("5"))
            {
                return ConstantesDESVitoria.NAO_INCIDENTE;
            }

            return ConstantesDESVitoria.NORMAL;
        }

        /// <summary>
        /// Maps the movement's status code: "00" is exempt when exempt ISS is above zero and normal
        /// otherwise. "02", "03", "04", "05" and "09" are cancelled, and every other code is
        /// normal.
        /// </summary>
        private string ObterSituacaoDocumento(string situacao, decimal ValorIssIsentas)
        {
            if (situacao.Equals("00") && ValorIssIsentas > 0)
            {
                return ConstantesDESVitoria.ISENTO;
            }
            else if (situacao.Equals("00") && ValorIssIsentas == 0)
            {
                return ConstantesDESVitoria.NORMAL;
            }
            else if (situacao.Equals("02") || situacao.Equals("03") || situacao.Equals("04") || situacao.Equals("05") || situacao.Equals("09"))
            {
                return ConstantesDESVitoria.CANCELADO;  
            }

            return ConstantesDESVitoria.NORMAL;
        }

        private List<LinhaCabecalhoDocumentoSAP> ObterNotasServicoEntradaComContasAPagar(DESVitoriaEscrituracao desVitoriaEscrituracao, List<CabecalhoContasAPagar> contasAPagar)
        {
            // Only payable lines for object types 18 and 204 are considered.
            var tiposDeNotasPermitidasResourceKeys = new[] { 18, 204 };
            var tiposDeNotaPermitidos = Array.AsReadOnly(tiposDeNotasPermitidasResourceKeys);

            var linhasDeContasAPagarComTiposPermitidos = contasAPagar
                                      .SelectMany(conta => conta.LinhasContasAPagar)
                                      .Where(linha => linha.InvType.In(tiposDeNotaPermitidos));

            //Pegas as notas que ja podem estar com o valor pago caso a nota esteja pagando uma nota excedente
            var documentosPropriosParaServicoList = _todasNotasDeEntradaDeServico.ObterDocsEntriesDeNotaDeEntradaPorReferencias(desVitoriaEscrituracao.EntidadeId, linhasDeContasAPagarComTiposPermitidos.Where(c => c.InvType == 204).Select(c => c.DocEntry).ToArray());
            
            // Distinct DocEntries from the permitted payable lines, to which the referenced
            // invoice entries are appended.
            var tiposDeNotasEReferenciasComValor = linhasDeContasAPagarComTiposPermitidos.Select(c => c.DocEntry).GroupBy(c => c).Select(c => c.Key).ToList();
            if (documentosPropriosParaServicoList.Any())
            {
                tiposDeNotasEReferenciasComValor.AddRange(documentosPropriosParaServicoList);
            }            

            var dbTaxOne    = new DBTaxOne();
            var parametros = new ParametrosDocumentosSAP() { DocEntrys = tiposDeNotasEReferenciasComValor, EntidadeId = desVitoriaEscrituracao.EntidadeId, DBTaxOne = dbTaxOne.DataBaseName, BPLId = _entidade.BusinessPlaceId };

            // Only lines whose tax type is exactly ISS are kept here, while both ISS and ISSF are
            // accepted later when reading retentions.
            return _todasNotasDeEntradaDeServico.ObterNotasDEEntradaDeServicoPorDocEntry(parametros, false).Where(c => c.TipoImposto == impostoServico).ToList();
        }

        private void CarregarRegistrosServicosPrestados(DESVitoriaEscrituracao desVitoriaEscrituracao)
        {
            // Lines are grouped per document by number, model, dates, status, partner identifiers,
            // ISS rate and state. Each group becomes one provided-service record with its values
            // summed.
            var movimentosServicoSaida = ObterNotasServicoSaida(desVitoriaEscrituracao)
                    .GroupBy(c => new { c.Serial, c.Model, c.SerialNfse, c.SeriesStr, c.DocDate, c.Situacao, c.Cnpj, c.Cpf, c.CardCode, c.AliqIss, c.DocEntry, c.ObjType, c.Estado })
                    .ToList();

            // The configuration is read once per filing and shared by every record. When the
            // entity has no setting, a new SettingEntityEnv is used in its place.
            var configuracao = ObterConfiguracaoNFSE(desVitoriaEscrituracao.EntidadeId);

            foreach (var movimentoServicoSaida in movimentosServicoSaida)
            {
                var movimento = DBTaxOne.CreateObject<DESVitoriaServicoPrestado>();

                movimento.NumeroDocumentoFiscal = movimentoServicoSaida.Key.Serial;
                movimento.NumeroAIDF            = ConvertExtentions.To<int>(configuracao.NumeroAidf);
                movimento.AnoAIDF               = configuracao.DataAidf.Year;
                movimento.DataEmissao           = movimentoServicoSaida.Key.DocDate;
                movimento.Situacao              = ObterSituacaoDocumento(movimentoServicoSaida.Key.Situacao, movimentoServicoSaida.Sum(c => c.ValorIssIsentas));
                // The CNAE comes from the entity (_entidade.CnaeId with symbols stripped), so
                // every record of the filing gets the same code.
                movimento.CNAE                  = ObterCNAE(configuracao, movimentoServicoSaida.First().Item);

                movimento.ValorDocumento        = movimentoServicoSaida.Sum(c => c.ValorContabil);
                movimento.ValorBaseCalculo      = movimentoServicoSaida.Sum(c => c.ValorBaseIss);

                // The state is checked before the identifiers: "EX" means a foreign party even
                // when a CNPJ is present.
                movimento.TipoPessoaTomador     = ObterTipoTomador(movimentoServicoSaida.Key.Cpf, movimentoServicoSaida.Key.Cnpj, movimentoServicoSaida.Key.Estado);
                movimento.ValorISSRetido        = movimentoServicoSaida.Sum(c => c.ValorIssRetido);
                movimento.IMTomador             = string.Empty;
                movimento.CNPJTomador           = movimentoServicoSaida.Key.Cnpj.NoSimbols();

                movimento.DocEntry = movimentoServicoSaida.Key.DocEntry;
                movimento.ObjType  = movimentoServicoSaida.Key.ObjType;

                desVitoriaEscrituracao.DESVitoriaServicosPrestados.Add(movimento);
            }
        }

        /// <summary>
        /// Outgoing movements for the entity and period are restricted to the service-related
        /// models 03, 3A, 3B, 99, 17 and the RPA constant.
        /// </summary>
        private List<Movimento> ObterNotasServicoSaida(DESVitoriaEscrituracao desVitoriaEscrituracao)
        {
            var todasAsNotas = _movimentoRepositorio.GetAll(desVitoriaEscrituracao.EntidadeId, IndicadorOperacaoEnum.Saida, desVitoriaEscrituracao.DataInicial, desVitoriaEscrituracao.DataFinal);
            return todasAsNotas.Where(c => c.Model == "03" || c.Model == "3A" || c.Model == "3B" || c.Model == "99" || c.Model == ConstantesDESVitoria.RPA || c.Model == "17").ToList();
        }

        /// <summary>
        /// Queries SettingEntityEnv by EntityId and returns the first match, or a new empty
        /// instance when there is none, so callers never get null.
        /// </summary>
        private SettingEntityEnv ObterConfiguracaoNFSE(int entidadeId)
        {
            var settingEntityEnv = DBTaxOne.CreateObject<SettingEntityEnv>();

            var query = new TableQuery(settingEntityEnv, false);
            query.Where.Add(new QueryParam(settingEntityEnv.Collumns[SettingEntityEnv.FieldsName.EntityId], eCondition.Equals, entidadeId));

            var collection = settingEntityEnv.FillCollection<SettingEntityEnv>(query);
            return collection.FirstOrDefault() ?? new SettingEntityEnv();
        }

        private string ObterCNAE(SettingEntityEnv configuracao, string codigoItem)
        {
            return _entidade.CnaeId.NoSimbols();
        }

        /// <summary>
        /// Foreign when the state is "EX". Otherwise, an empty CNPJ means an individual and any
        /// CNPJ means a company; the CPF is not examined.
        /// </summary>
        private string ObterTipoTomador(string cpf, string cnpj, string estado)
        {
            if (estado.Equals("EX"))
            {
                return "Estrangeira";
            }

            return string.IsNullOrEmpty(cnpj) ? "Física" : "Jurídica";
        }
    }
}
