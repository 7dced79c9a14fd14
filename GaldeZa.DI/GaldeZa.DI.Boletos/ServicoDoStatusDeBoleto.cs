/*
 * Checks a document's bank slips in an external billing database and either blocks the document's
 * cancellation or moves the slips to new statuses. ValidarDocComBoletoEmAberto opens a transaction
 * scope and hands off to BloquearOuAtualizar. BloquearOuAtualizar reads the slips through
 * ObterBoletosNoBankPlus and, depending on three flags in DadosDoBoleto, throws or calls
 * AlterarStatusDosBoletos. Each status change is followed by one history row from AddHistorico.
 * Text placed into the SQL goes through EscaparSql.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FileHelpers.ExcelStorage;
using Obberel.DI;
using Obberel.DI.SqlDialects;
using Obberel.DI.UDO;
using Obberel.Framework;
using GaldeZa.DI.BR.NFE.NotaFiscal;
using GaldeZa.DI.Boletos;
using GaldeZa.DI.Helpers;
using TaxOne.Tipos.Log;
using GaldeZa.DI.Startup;
using GaldeZa.DI.TabelasUDO;
using Obberel.DI.B1;
using Obberel.DI.B1.GetBP;


namespace GaldeZa.DI.Boletos
{
    public  class ServicoDoStatusDeBoletos
    {
        private static readonly TaxOne.Tipos.Log.ILog Log = TaxOne.Tipos.Log.LogFactory.GetLog<ServicoDoStatusDeBoletos>();
        /// <summary>
        /// Status codes as stored in the slip table's Status column. The lookup fetches only slips
        /// in GERADO, REMESSA or CONFIRMADO.
        /// </summary>
        private const int GERADO = 1;
        private const int REMESSA = 2;
        private const int CONFIRMADO = 3;
        private const int CANCELADO = 5;
        private const int AGUARDANDO_CANCELAMENTO = 12;

        /// <summary>
        /// Slips in these two statuses either block the cancellation or, when blocking is off, are
        /// moved to AGUARDANDO_CANCELAMENTO.
        /// </summary>
        List<int> StatusDeBloqueio = new List<int>() { REMESSA, CONFIRMADO };

        
        /// <summary>
        /// Runs the check inside the "default" transaction scope, and Complete is reached only when
        /// BloquearOuAtualizar returns without throwing. Any exception is replaced by a new one
        /// that carries the original message text.
        /// </summary>
        public void ValidarDocComBoletoEmAberto(DadosDoBoleto dadosDoBoleto)
        {
            try
            {
                Log.Info("Iniciando validação de Boletos!");
                using (var transactionScope = TransManager.GetTrans("default", true))
                {
                    BloquearOuAtualizar(dadosDoBoleto);
                    
                    transactionScope.Complete();
                }
            }
            catch (Exception e)
            {
                throw new Exception($"Erro ao validar boletos em aberto! Erro: {e.Message}");
            }
        }

        /// <summary>
        /// Nothing happens when ValidarBoletosBankPlus is off, or when BloquearCancelamentoBank and
        /// AlterarStatusBoletoBank are both off. Example with slips in status 1 and 2: with
        /// blocking off and status change on, they end as 5 and 12. With blocking on, the status 2
        /// slip makes it throw before any update.
        /// </summary>
        void BloquearOuAtualizar(DadosDoBoleto dadosDoBoleto)
        {
            var flagFuncionalidadeDesativada = !dadosDoBoleto.BloquearCancelamentoBank && !dadosDoBoleto.AlterarStatusBoletoBank;
            if(!dadosDoBoleto.ValidarBoletosBankPlus || flagFuncionalidadeDesativada)
                return;

            // The slip tables are read from the company database when EhBancoCCC accepts it,
            // otherwise from the database named "IntegrationBank".
            var bancoBankPlus = AuxiliarConexaoBanco.EhBancoCCC(dadosDoBoleto.CompanyDb) ? dadosDoBoleto.CompanyDb : "IntegrationBank";            
            var tabelaBankPlus = "IV_IB_BillOfExchange";
            var generator = SqlDialectFactory.Generator;
            
            var boletosBankPlus = ObterBoletosNoBankPlus(generator, bancoBankPlus, tabelaBankPlus, dadosDoBoleto);          
            if(boletosBankPlus == null || !boletosBankPlus.Any()) 
                return;

            if (dadosDoBoleto.BloquearCancelamentoBank && boletosBankPlus.Any(c => StatusDeBloqueio.Contains(c.Status)))
                throw new Exception($"Existem boletos com status remessa ou confirmado para o documento [{dadosDoBoleto.KeyNfe}]");

            var boletosGerados = boletosBankPlus.Where(c => c.Status == GERADO).ToList();
            var boletosBancarios = boletosBankPlus.Where(c => StatusDeBloqueio.Contains(c.Status)).ToList();
            
            // GERADO slips are set to CANCELADO whenever either flag is on, including when only
            // blocking is enabled.
            if (boletosGerados != null && boletosGerados.Any())
                AlterarStatusDosBoletos(boletosGerados, CANCELADO, generator, bancoBankPlus, tabelaBankPlus, dadosDoBoleto.AlteradoPeloNfse);

            if(!dadosDoBoleto.AlterarStatusBoletoBank)
                return;

            // With blocking on, this list is empty by this point, because any such slip already
            // threw above. So this step acts only when blocking is off.
            if (boletosBancarios != null && boletosBancarios.Any())
                AlterarStatusDosBoletos(boletosBancarios, AGUARDANDO_CANCELAMENTO, generator, bancoBankPlus, tabelaBankPlus, dadosDoBoleto.AlteradoPeloNfse);
        }

        /// <summary>
        /// Runs one UPDATE per slip keyed by its ID and then writes its history row, so n slips run
        /// 2n statements.
        /// </summary>
        void AlterarStatusDosBoletos(List<BoletoBankPlus> boletos, int novoStatus, ISqlQueryGenerator dialect, string bancoBankPlus, string tabelaBankPlus, bool alteradoPeloNfse)
        {
            var tabelaBillOfExchange = dialect.MakeFullTableName(bancoBankPlus, tabelaBankPlus);
            foreach (var boleto in boletos)
            {
                var query = $"Update {tabelaBillOfExchange} " +
                            $"Set {dialect.SetQuote("Status")} = {novoStatus} " +
                            $"Where {dialect.SetQuote("ID")} = {boleto.ID}";
                Connection.Instance.SqlServerExecute(query);

                AddHistorico(boleto, novoStatus, dialect, bancoBankPlus, alteradoPeloNfse);
            }
        }

        /// <summary>
        /// The same text goes into AutoComments and Comments. It names NFS-e or NF-e according to
        /// alteradoPeloNfse and quotes the key held in ChaveNfe. UserName is the machine name, and
        /// DateCreate is the local clock formatted as text and cast to DateTime.
        /// </summary>
        void AddHistorico(BoletoBankPlus boleto, int novoStatus, ISqlQueryGenerator dialect, string bancoBankPlus, bool alteradoPeloNfse)
        {
            var nota = alteradoPeloNfse ? "NFS-e" : "NF-e";
            var tabelaBankPlusHist = dialect.MakeFullTableName(bancoBankPlus, "IV_IB_BillOfExchangeHist");
            var textoHistorico = EscaparSql($"Status do boleto alterado via TaxPlus {nota} devido ao cancelamento da {nota} {boleto.ChaveNfe}");
            var queryHistorico = $"Insert Into {tabelaBankPlusHist} ({dialect.SetQuote("BillOfExchange")}, {dialect.SetQuote("Status")}, {dialect.SetQuote("Situation")}, {dialect.SetQuote("AutoComments")}, {dialect.SetQuote("Comments")}, {dialect.SetQuote("UserName")}, {dialect.SetQuote("DateCreate")}, {dialect.SetQuote("DocType")}, {dialect.SetQuote("DocEntry")}) " +
                                $"Values ({boleto.ID}, {novoStatus}, 0, " +
                                $"'{textoHistorico}', '{textoHistorico}', '{EscaparSql(Environment.MachineName)}', " +
                                $"CAST('{DateTime.Now:yyyy-MM-ddTHH:mm:ss}' AS DateTime), " +
                                $"{boleto.DocType}, {boleto.DocEntry})";

            Connection.Instance.SqlServerExecute(queryHistorico);
        }

        /// <summary>
        /// Joins the slips to IV_IB_CompanyLocal to filter by company database. It also filters by
        /// DocEntry and DocType, compared as quoted text. An empty result returns an empty list.
        /// </summary>
        List<BoletoBankPlus> ObterBoletosNoBankPlus(ISqlQueryGenerator dialect, string bancoBankPlus, string tabelaBankPlus, DadosDoBoleto dadosDoBoleto)
        {
            var boletos = new List<BoletoBankPlus>();
            var tabelaBillOfExchange = dialect.MakeFullTableName(bancoBankPlus, tabelaBankPlus);
            var tabelaCompanyLocal = dialect.MakeFullTableName(bancoBankPlus, "IV_IB_CompanyLocal");
            var query =
                $"Select T1.{dialect.SetQuote("ID")}, T1.{dialect.SetQuote("Status")}, " +
                $"T1.{dialect.SetQuote("DocEntry")}, T1.{dialect.SetQuote("DocType")} " +
                $"From {tabelaBillOfExchange} T1 " +
                $"Inner Join {tabelaCompanyLocal} T2 On T1.{dialect.SetQuote("CompanyID")} = T2.{dialect.SetQuote("Id")} " +
                $"Where T2.{dialect.SetQuote("CompanyDb")} = '{EscaparSql(dadosDoBoleto.CompanyDb)}' " +
                $"And T1.{dialect.SetQuote("DocEntry")} = '{EscaparSql(dadosDoBoleto.DocEntry)}' " +
                $"And T1.{dialect.SetQuote("DocType")} = '{EscaparSql(dadosDoBoleto.DocType)}' " +
                $"And T1.{dialect.SetQuote("Status")} In({GERADO}, {REMESSA}, {CONFIRMADO})";

            var retorno = new DataTable();
            try
            {
                retorno = Connection.Instance.SqlServerQuery(query);
            }catch (Exception e)
            {
                // Query failures are rethrown with the full SQL appended and the original kept as
                // the inner exception.
                throw new Exception($"Erro: {e.Message} :: Query: {query}", e);
            }

            if(retorno.Rows.Count <= 0)
                return boletos;

            // NULL columns become 0. Field<T> does not convert types, so ID must come back as a
            // 64-bit integer and the other three as 32-bit. ChaveNfe is copied from KeyNfe for the
            // history text.
            boletos = retorno.AsEnumerable().Select(item => new BoletoBankPlus()
            {
                ID = item.IsNull("ID") ? 0 : item.Field<long>("ID"),
                Status = item.IsNull("Status") ? 0 : item.Field<int>("Status"),
                DocEntry = item.IsNull("DocEntry") ? 0 : item.Field<int>("DocEntry"),
                DocType = item.IsNull("DocType") ? 0 : item.Field<int>("DocType"),
                ChaveNfe = dadosDoBoleto.KeyNfe
            }).ToList();

            return boletos;
        }

        /// <summary>
        /// Doubles every single quote, so a'b becomes a''b. A null value becomes an empty string
        /// through Convert.ToString.
        /// </summary>
        static string EscaparSql(object valor) => Convert.ToString(valor).Replace("'", "''");
    }
}
