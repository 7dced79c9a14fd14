/*
 * Loads, stores and exports COSIF account balances for one calculation record. The balancete list
 * (record 4010) or balanço list (record 4016) is filled either from the Sp_Balancete stored
 * procedure or from Excel sheets. Procedure loads replace earlier rows, drop accounts flagged as
 * hidden and flip the sign for COSIF codes starting with 4–9. They then sort by numeric COSIF code
 * and can overwrite a totalizer account with the sum of its listed accounts. Excel imports append
 * rows after normalizing the account type. The XML export groups the chosen list by the digits of
 * the COSIF code, sums and rounds each group, and can drop zero balances.
 */
using FileHelpers.RunTime;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.COSIF.Dominio;
using Obberel.DI;
using Obberel.DI.B1.ChartOfAccounts;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Excel;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.Enumeradores;
using TaxOne.Sefaz;
using TaxOne.Tipos;
using System.Data;
using System.Xml;
using System.Text;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.COSIF.Repositorio
{
    public class CosifServico
    {
        /// <summary>
        /// Sent as the first argument of Sp_Balancete in both the HANA and the EXEC form of the
        /// query built by ObterConsulta.
        /// </summary>
        private const string _nomeMaquina = "BACEN-COSIF";
        /// <summary>
        /// Returns every calculation record whose EntidadeId matches, as a materialized list.
        /// </summary>
        public List<GaldeZa.DI.COSIF.Dominio.CosifApuracao> ObterApuracoesPor(int entidadeId)
        {
            return DBTaxOne.GetAll<GaldeZa.DI.COSIF.Dominio.CosifApuracao>(entidadeId, GaldeZa.DI.COSIF.Dominio.CosifApuracao.FieldsName.EntidadeId).ToList();
        }

        /// <summary>
        /// The record is saved first, then marked Modified and its lines filled. Only after
        /// PreencherLinhas runs are all balancete and balanço children flagged Inserted, so any
        /// child it adds also gets that state.
        /// </summary>
        public void SalvarApuracaoCofif(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            DBTaxOne.Save(cosifApuracao);

            cosifApuracao.StateRecord = Obberel.DI.eState.Modified;
            cosifApuracao.PreencherLinhas();
            
            cosifApuracao.CosifBalancetes.ForEach(c => c.StateRecord = Obberel.DI.eState.Inserted);
            cosifApuracao.CosifBalancos.ForEach(c => c.StateRecord = Obberel.DI.eState.Inserted);


        }

        /// <summary>
        /// Builds the output path from a fixed prefix, the digits of the record type's description
        /// and a yyyyMMddHHmmss timestamp. Registro4010 gives
        /// "&lt;dir&gt;\ACOS010_COSIF_&lt;digits&gt;_&lt;timestamp&gt;.xml", and every other type
        /// gives ACOS016. Two exports of the same type within one second get the same path.
        /// </summary>
        private string ObterDiretorioFormatado(string diretorio, TipoRegistroBacenEnum tipoRegistro)
        {
            string tipoBalancete = (tipoRegistro == TipoRegistroBacenEnum.Registro4010) ? "ACOS010" : "ACOS016";
            string numeroDocumeto = tipoRegistro.GetDescription().SomenteNumeros();
            string dataFormatada = DateTime.Now.ToString("yyyyMMddHHmmss");

            return $@"{diretorio}\{string.Join("_", tipoBalancete, "COSIF", numeroDocumeto, dataFormatada)}.xml";
        }
        public void GerarArquivoXml(string diretorio, GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao, TipoRegistroBacenEnum tipoRegistro)
        {
            var caminhoDiretorioFormatado = ObterDiretorioFormatado(diretorio, tipoRegistro);

            // Keeps only the first 8 characters of the CNPJ after removing symbols. Substring
            // throws if fewer than 8 remain.
            string cnpj = cosifApuracao.CNPJ.NoSimbols().Substring(0, 8);
            // TipoRemessa "I" maps to enum value 0; any other value, including null, maps to 1.
            documentoTipoRemessa tipoRemessa = (documentoTipoRemessa)((cosifApuracao.TipoRemessa == "I") ? 0 : 1);

            const int NUMERO_CASAS_DECIMAIS = 2;
            const decimal NUMERO_ZERO_COM_DUAS_CASAS_DECIMAIS = 0.00M;

            // Rows are grouped by the digits of their COSIF code and their balances summed. For
            // example, 10.50 and -3.255 sum to 7.245, and Math.Round with its default banker's
            // rounding gives 7.24. A zero sum uses the 0.00M constant, so a zero balance carries
            // two decimal places.
            tipoConta[] todasContasRaizes = ObterContasPorTipoDeRegistro(cosifApuracao, tipoRegistro)
                .GroupBy(x => x.CodigoContaCosif.SomenteNumeros())
                .Select(grupo => new tipoConta
                {
                    codigoConta = grupo.Key.SomenteNumeros(),
                    saldo = grupo.Sum(x => x.ValorTotalConta) != 0
                    ? Math.Round(grupo.Sum(x => x.ValorTotalConta), NUMERO_CASAS_DECIMAIS)
                    : NUMERO_ZERO_COM_DUAS_CASAS_DECIMAIS
                })
                .ToArray();

            // dataBase is the year and month of DataFinal. codigoDocumento uses the same
            // description digits as the file name.
            var documento = new documento
            {
                tipoRemessa = tipoRemessa,
                cnpj = cnpj,
                contas = RemoverContasZeradasSeMarcado(todasContasRaizes, cosifApuracao, tipoRegistro),
                dataBase = cosifApuracao.DataFinal.ToString("yyyy-MM"),
                codigoDocumento = tipoRegistro.GetDescription().SomenteNumeros()
            };

            // The serialized class is parsed into an XmlDocument so it can be rewritten with the
            // writer settings below.
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(documento.ClasseParaXmlString());
            xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);

            // With OmitXmlDeclaration false the writer emits the XML declaration. Encoding.UTF8
            // also writes a byte-order mark, and Indent lays out elements with two spaces.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Encoding = Encoding.UTF8,
                Indent = true,
                IndentChars = "  ",
                OmitXmlDeclaration = false
            };

            // Disposing the writer flushes and closes the file.
            using (XmlWriter writer = XmlWriter.Create(caminhoDiretorioFormatado, settings))
            {
                xdoc.Save(writer);
            }
        }

        /// <summary>
        /// Registro4010 selects the balancetes; any other type selects the balanços. Ordering by
        /// the raw code string fixes the order in which GroupBy emits accounts in the XML.
        /// </summary>
        private CosifBalanceteBalanco[] ObterContasPorTipoDeRegistro(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao, TipoRegistroBacenEnum tipoRegistro)
        {
            if (tipoRegistro == TipoRegistroBacenEnum.Registro4010)
            {
                return cosifApuracao.CosifBalancetes
                .OrderBy(x => x.CodigoContaCosif).ToArray();
            }
            else
            {
                return cosifApuracao.CosifBalancos
                .OrderBy(x => x.CodigoContaCosif).ToArray();
            }
        }


        /// <summary>
        /// Zero balances are removed only when the flag for the matching record type is set.
        /// Otherwise the same array instance is returned unchanged.
        /// </summary>
        private tipoConta[] RemoverContasZeradasSeMarcado(tipoConta[] tipoConta, GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao, TipoRegistroBacenEnum tipoRegistro)
        {
            if (cosifApuracao.NaoListarContasComSaldoZero4010 && tipoRegistro == TipoRegistroBacenEnum.Registro4010)
            {
                return tipoConta.Where(x => x.saldo != 0.00M).ToArray();
            }
            else
                if (cosifApuracao.NaoListarContasComSaldoZero4016 && tipoRegistro == TipoRegistroBacenEnum.Registro4016)
                {
                    return tipoConta.Where(x => x.saldo != 0.00M).ToArray();
                }
                else
                {
                    return tipoConta;
                }
        }

        /// <summary>
        /// Reads every sheet of the workbook at the given path as a DataTable and appends the valid
        /// rows to the list for the given record type.
        /// </summary>
        public void ImpotarCosifBalanceteBalancoArquivoExcel(string diretorio, GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao, TipoRegistroBacenEnum tipoRegistro)
        {
            ImportadorDeExcel importadorDeExcel = new ImportadorDeExcel();

            var registrosDoExcel = importadorDeExcel.LeituraDeArquivoExcel(diretorio, false);

            AdicionarCosifBalanceteBalanco(registrosDoExcel, cosifApuracao, tipoRegistro);
        }

        /// <summary>
        /// Rows from all sheets are collected and validated before anything is added. A single
        /// invalid TipoConta therefore aborts the whole import and leaves both lists untouched.
        /// </summary>
        private void AdicionarCosifBalanceteBalanco(List<DataTable> registrosDoExcel, GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao, TipoRegistroBacenEnum tipoRegistro)
        {
            List<CosifBalanceteBalanco> cosifBalancetesImportados = new List<CosifBalanceteBalanco>();

            foreach (DataTable planilha in registrosDoExcel)
            {
                cosifBalancetesImportados.AddRange(ObterRegistrosApartirDoExel(planilha, cosifApuracao, tipoRegistro));
            }

            ValidarCampoTipoConta(cosifBalancetesImportados);

            switch (tipoRegistro)
            {
                case TipoRegistroBacenEnum.Registro4010:
                    cosifApuracao.CosifBalancetes.AddRange(cosifBalancetesImportados);
                    break;

                case TipoRegistroBacenEnum.Registro4016:
                    cosifApuracao.CosifBalancos.AddRange(cosifBalancetesImportados);
                    break;

                // Record types other than 4010 and 4016 discard the imported rows.
                default:
                    break;
            }
        }


        /// <summary>
        /// Rewrites "Sintética" and "Analítica" to "S" and "A" in place, then rejects anything that
        /// is not S or A. Comparison is case-sensitive, so "sintética", empty or null throw. Rows
        /// before the failing one are already rewritten.
        /// </summary>
        private static void ValidarCampoTipoConta(List<CosifBalanceteBalanco> cosifBalancetes)
        {
            foreach (CosifBalanceteBalanco balancete in cosifBalancetes)
            {
                if (balancete.TipoConta == "Sintética")
                {
                    balancete.TipoConta = "S";
                }

                if (balancete.TipoConta == "Analítica")
                {
                    balancete.TipoConta = "A";
                }

                if (balancete.TipoConta != "Analítica" && balancete.TipoConta != "Sintética" && balancete.TipoConta != "S" && balancete.TipoConta != "A")
                {
                    throw new Exception("O Campo Tipo Conta deve ser preenchido com Sintética e Analítica ou abreviado para S ou A ");
                }
            }
        }

        /// <summary>
        /// Turns one sheet into unsaved rows. A sheet without the CodigoContaContabil column yields
        /// nothing, and a row whose code is empty or zero/null is skipped.
        /// </summary>
        private List<CosifBalanceteBalanco> ObterRegistrosApartirDoExel(DataTable registroDoExcel, GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao, TipoRegistroBacenEnum tipoRegistro)
        {
            var balancetesCosif = new List<CosifBalanceteBalanco>();

            foreach (DataRow row in registroDoExcel.Rows)
            {
                var balancetecosif = DBTaxOne.CreateObject<CosifBalanceteBalanco>();

                decimal valorTotalConta;

                bool possuiContasColunaContaContabil = row.Table.Columns.Contains(CosifBalanceteBalanco.FieldsDescription.CodigoContaContabil);

                if (possuiContasColunaContaContabil)
                {
                    if (row.ObterValorString(CosifBalanceteBalanco.FieldsDescription.CodigoContaContabil) == string.Empty || row.ObterValorString(CosifBalanceteBalanco.FieldsDescription.CodigoContaContabil).IsZeroOrNull())
                    {
                        continue;
                    }

                    string ordem = row.ObterValorString(CosifBalanceteBalanco.FieldsDescription.Ordem);
                    // An empty Ordem cell becomes 0; any other text is converted with To<int>.
                    int versaoNumerica = string.IsNullOrEmpty(ordem) ? 0 : ordem.To<int>();
                    balancetecosif.Ordem = versaoNumerica;
                    balancetecosif.CodigoContaContabil = row.ObterValorString(CosifBalanceteBalanco.FieldsDescription.CodigoContaContabil);
                    balancetecosif.Origem = OrigemDadosEnum.Excel;
                    balancetecosif.NomeContaContabil = row.ObterValorString(CosifBalanceteBalanco.FieldsDescription.NomeContaContabil);
                    balancetecosif.CodigoContaCosif = row.ObterValorString(CosifBalanceteBalanco.FieldsDescription.CodigoContaCosif);

                    // decimal.TryParse uses the current culture. A value it cannot parse leaves
                    // valorTotalConta at 0 instead of failing.
                    decimal.TryParse(row.Field<string>(CosifBalanceteBalanco.FieldsDescription.ValorTotalConta), out valorTotalConta);

                    // Banker's rounding to two places, for example 2.345 becomes 2.34. Values from
                    // Excel are stored as read, with no sign change by COSIF prefix.
                    balancetecosif.ValorTotalConta = Math.Round(valorTotalConta, 2);
                    balancetecosif.TipoConta = row.ObterValorString(CosifBalanceteBalanco.FieldsDescription.TipoConta);
                    balancetecosif.CosifApuracaoId = cosifApuracao.Id;
                    // The record type is taken from the enum, while the procedure loads always
                    // store 1 or 2.
                    balancetecosif.TipoRegistro = (int)tipoRegistro;

                    balancetesCosif.Add(balancetecosif);
                }
            }

            return balancetesCosif;
        }

        private decimal ObterValorContaCosif(decimal valor, string codigoContaCosif)
        {
            var prefixoConta = codigoContaCosif.Length > 0 ? codigoContaCosif[0] : '0';

            if (_inicioContasCosifParaTrocarSInalValor.Contains(prefixoConta))
            {
                return valor * -1;
            }

            return valor;
        }

        /// <summary>
        /// COSIF code prefixes whose balances are stored with inverted sign.
        /// </summary>
        private char[] _inicioContasCosifParaTrocarSInalValor = new char[] { '4', '5', '6', '7', '8', '9' };

        /// <summary>
        /// Runs the procedure with its last argument 1, then removes earlier balancetes before
        /// filling new ones. Because the query runs first, a failing query leaves the previous
        /// balancetes in place.
        /// </summary>
        public void DefinirBalancetesSAP(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            bool considerarBalancete = true;

            var consulta = ObterConsulta(cosifApuracao, considerarBalancete);

            var dataTable = Connection.Instance.SqlServerQuery(consulta);

            RemoverBalancetesAnteriores(cosifApuracao);
            DefinirBalancetes(dataTable, cosifApuracao);
        }

        /// <summary>
        /// Builds the Sp_Balancete call for the current connection's user and the record's entity
        /// and date range. The flag becomes the last argument as "1" or "0".
        /// </summary>
        private string ObterConsulta(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao, bool desconsiderarContasResultado)
        {
            Connection connection = Connection.Instance;
            Obberel.DI.B1.Users.User user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, connection.ConnectionParameter.CompanyDb);

            // HANA uses the CALL form passed through ConvertSql. Other databases use EXEC after
            // setting the date format to YMD so the yyyy-MM-dd literals are read correctly.
            if (Connection.Instance.IsHana)
            {
                return $@"

                    call [Sp_Balancete]
                        (
		                    '{_nomeMaquina}',
		                     {user.InternalK},
		                     {cosifApuracao.EntidadeId},
		                    0,
		                    '{cosifApuracao.DataInicial.ToString("yyyy-MM-dd")}',
		                    '{cosifApuracao.DataFinal.ToString("yyyy-MM-dd")}',
		                    'P',
                            0,
                            0,
	                        null ,
	                        null,
	                        null,
	                        null,
	                        null,
                            10,      
                            '1',
	                        '99999999999999999999',
                            {(desconsiderarContasResultado ? "1" : "0")}
                    )
                ".ConvertSql();
            }
            return $@"

                    set dateformat YMD;

                    EXEC	[Sp_Balancete]
		                    '{_nomeMaquina}',
		                    {user.InternalK},
		                    {cosifApuracao.EntidadeId},
		                    0,
		                    '{cosifApuracao.DataInicial.ToString("yyyy-MM-dd")}',
		                    '{cosifApuracao.DataFinal.ToString("yyyy-MM-dd")}',
		                    'P',
                            0,
                            0,
	                        null ,
	                        null,
	                        null,
	                        null,
	                        null,
                            10,      
                            '1',
	                        '99999999999999999999',
                            {(desconsiderarContasResultado ? "1" : "0")}
                ";
        }

        /// <summary>
        /// Each existing row gets Remove before the list is replaced, so the old rows are handled
        /// through their own state and not just dropped from memory.
        /// </summary>
        private void RemoverBalancetesAnteriores(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            cosifApuracao.CosifBalancetes.ForEach(c => c.Remove());
            cosifApuracao.CosifBalancetes = new List<CosifBalanceteBalanco>();
        }

        /// <summary>
        /// Builds balancetes from the procedure result. Rows without a COSIF code or whose account
        /// is flagged hidden are skipped entirely.
        /// </summary>
        private void DefinirBalancetes(DataTable dataTable, GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            var contasOcultasDoBalancete = ObterContasComParametroOcultarContasNivelAbaixoMarcado(cosifApuracao);

            // Ordem grows only for kept rows, so rows A, hidden B, C get 1 and 2 with no gap.
            int ordem = 1;

            foreach (DataRow row in dataTable.Rows)
            {
                var balancete = DBTaxOne.CreateObject<CosifBalanceteBalanco>();

                string codigoCosif = row.Field<string>("ContaCOSIF");

                if (string.IsNullOrEmpty(codigoCosif))
                {
                    continue;
                }
                else
                {
                    balancete.Ordem = ordem;
                    balancete.Origem = OrigemDadosEnum.SAPB1;
                    balancete.CodigoContaContabil = row.Field<string>("Account");

                    // Matching against the hidden accounts is an exact, case-sensitive comparison
                    // of account codes.
                    var consultaSeContaContabilExisteNaListaDeContasOcultas = contasOcultasDoBalancete.Any(c => c.AcctCode.Equals(balancete.CodigoContaContabil));

                    if (!consultaSeContaContabilExisteNaListaDeContasOcultas)
                    {
                        balancete.NomeContaContabil = row.Field<string>("AccountName");
                        balancete.CodigoContaCosif = codigoCosif;

                        // With ConsiderarSaldoAcumuladoPeriodo, Amount00 100, Amount01 30 and
                        // Amount02 10 give 120. Without the flag they give 20. The sign is then
                        // flipped for prefixes 4–9. A null amount makes Field<decimal> throw.
                        var valorTotalConta =
                            (cosifApuracao.ConsiderarSaldoAcumuladoPeriodo ? row.Field<decimal>("Amount00") : 0.00M) +
                            row.Field<decimal>("Amount01") -
                            row.Field<decimal>("Amount02");

                        balancete.TipoRegistro = 1;
                        string postable = row.Field<string>("Postable");
                        // A non-postable account ("N") is stored as synthetic "S"; any other value
                        // as analytic "A". A null Postable throws.
                        balancete.TipoConta = postable.Equals("N") ? "S" : "A";
                        balancete.CosifApuracaoId = cosifApuracao.Id;

                        balancete.ValorTotalConta = ObterValorContaCosif(valorTotalConta, balancete.CodigoContaCosif);

                        cosifApuracao.CosifBalancetes.Add(balancete);
                        ordem++;

                    }
                }

            }
            // Sorting runs before totalizing. When both totalizer codes are present, the first one
            // in sorted order is the one updated.
            OrdenarBalancetes(cosifApuracao);
            if (cosifApuracao.TotalizarContasNaContaCosifTotalizadora)
            {
                TotalizarContasNaContaCosifTotalizadora(cosifApuracao);
            }
        }

        /// <summary>
        /// Sorts by the COSIF code with symbols and accents removed, read as a long. ToList runs
        /// inside the try, so if any code fails to convert the list keeps its query order.
        /// </summary>
        private void OrdenarBalancetes(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            try
            {
                cosifApuracao.CosifBalancetes = cosifApuracao.CosifBalancetes.OrderBy(c => c.CodigoContaCosif.NoSimbols().NoAccents().To<long>()).ToList();
            }
            catch (Exception){}
        }

        /// <summary>
        /// Finds the first row whose symbol-free code is one of the two totalizer codes and
        /// replaces its balance with the sum of the rows listed for it. For example, 40000008 at
        /// -500 and 70000009 at 200 give -300. If none of the listed accounts is present, the sum
        /// is 0, and rows with duplicate codes are each counted.
        /// </summary>
        private void TotalizarContasNaContaCosifTotalizadora(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            var contasTotalizadoras = new Dictionary<string, string[]>
            {
                ["99999995"] = new string[] { "40000008", "60000002", "70000009", "80000006", "90000003" },

                ["9999999003"] = new string[] { "4000000006", "6000000004", "7000000003", "8000000002", "9000000001" }
            };

            var contaEncontrada = cosifApuracao.CosifBalancetes.FirstOrDefault(c =>
                c.CodigoContaCosif.NoSimbols().Equals("99999995") ||
                c.CodigoContaCosif.NoSimbols().Equals("9999999003"));

            if (contaEncontrada == null)
                return;

            string contaValorEncontradaSemSimbolo = contaEncontrada.CodigoContaCosif.NoSimbols();

            if (!contasTotalizadoras.TryGetValue(contaValorEncontradaSemSimbolo, out string[] contasConsideradas))
                return;

            var contasParaSomar = cosifApuracao.CosifBalancetes.Where(c =>
                !c.CodigoContaCosif.NoSimbols().Equals(contaValorEncontradaSemSimbolo) &&
                contasConsideradas.Contains(c.CodigoContaCosif.NoSimbols()));

            contaEncontrada.ValorTotalConta = contasParaSomar.Sum(c => c.ValorTotalConta);
        }

        /// <summary>
        /// Same totalization as for balancetes, applied to the balanço list.
        /// </summary>
        private void TotalizarContasNaContaCosifTotalizadoraBalanco(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            var contasTotalizadoras = new Dictionary<string, string[]>
            {
                ["99999995"] = new string[] { "40000008", "60000002", "70000009", "80000006", "90000003" },

                ["9999999003"] = new string[] { "4000000006", "6000000004", "7000000003", "8000000002", "9000000001" }
            };

            var contaEncontrada = cosifApuracao.CosifBalancos.FirstOrDefault(c =>
                c.CodigoContaCosif.NoSimbols().Equals("99999995") ||
                c.CodigoContaCosif.NoSimbols().Equals("9999999003"));

            if (contaEncontrada == null)
                return;

            string contaValorEncontradaSemSimbolo = contaEncontrada.CodigoContaCosif.NoSimbols();

            if (!contasTotalizadoras.TryGetValue(contaValorEncontradaSemSimbolo, out string[] contasConsideradas))
                return;

            var contasParaSomar = cosifApuracao.CosifBalancos.Where(c =>
                !c.CodigoContaCosif.NoSimbols().Equals(contaValorEncontradaSemSimbolo) &&
                contasConsideradas.Contains(c.CodigoContaCosif.NoSimbols()));

            contaEncontrada.ValorTotalConta = contasParaSomar.Sum(c => c.ValorTotalConta);

        }

        /// <summary>
        /// Removes earlier balanços before running the procedure with its last argument 0. Unlike
        /// the balancete path, a failing query leaves the balanço list empty.
        /// </summary>
        public void DefinirBalancosSAP(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(cosifApuracao.EntidadeId, "Entidade");

            RemoverBalancosAnteriores(cosifApuracao);

            bool considerarBalancete = false;

            var consulta = ObterConsulta(cosifApuracao, considerarBalancete);

            var dataTable = Connection.Instance.SqlServerQuery(consulta);

            DefinirBalancos(dataTable, cosifApuracao);
        }

        private void RemoverBalancosAnteriores(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            cosifApuracao.CosifBalancos.ForEach(c => c.Remove());
            cosifApuracao.CosifBalancos = new List<CosifBalanceteBalanco>();
        }

        /// <summary>
        /// Same flow as DefinirBalancetes, except that rows are added to CosifBalancos with
        /// TipoRegistro 2. Ordem again counts only the kept rows.
        /// </summary>
        private void DefinirBalancos(DataTable dataTable, GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            int ordem = 1;

            var contasOcultasDoBalancete = ObterContasComParametroOcultarContasNivelAbaixoMarcado(cosifApuracao);

            foreach (DataRow row in dataTable.Rows)
            {
                var balanco = DBTaxOne.CreateObject<CosifBalanceteBalanco>();

                balanco.Ordem = ordem;

                string codigoCosif = row.Field<string>("ContaCOSIF");

                if (string.IsNullOrEmpty(codigoCosif))
                {
                    continue;
                }
                else
                {
                    balanco.Ordem = ordem;
                    balanco.Origem = OrigemDadosEnum.SAPB1;
                    balanco.CodigoContaContabil = row.Field<string>("Account");
                    var consultaSeContaContabilExisteNaListaDeContasOcultas = contasOcultasDoBalancete.Any(c => c.AcctCode.Equals(balanco.CodigoContaContabil));

                    if (!consultaSeContaContabilExisteNaListaDeContasOcultas)
                    {
                        balanco.NomeContaContabil = row.Field<string>("AccountName");
                        balanco.CodigoContaCosif = codigoCosif;

                        var valorTotalConta =
                            (cosifApuracao.ConsiderarSaldoAcumuladoPeriodo ? row.Field<decimal>("Amount00") : 0.00M) +
                            row.Field<decimal>("Amount01") -
                            row.Field<decimal>("Amount02");

                        balanco.TipoRegistro = 2;
                        string postable = row.Field<string>("Postable");
                        balanco.TipoConta = postable.Equals("N") ? "S" : "A";

                        balanco.CosifApuracaoId = cosifApuracao.Id;
                        balanco.ValorTotalConta = ObterValorContaCosif(valorTotalConta, balanco.CodigoContaCosif);

                        cosifApuracao.CosifBalancos.Add(balanco);

                        ordem++;
                    

                }
            }

            }
            OrdenarBalancos(cosifApuracao);
            if (cosifApuracao.TotalizarContasNaContaCosifTotalizadora)
            {
                TotalizarContasNaContaCosifTotalizadoraBalanco(cosifApuracao);
            }
        }

        /// <summary>
        /// Same numeric sort as OrdenarBalancetes. If any code does not convert, the balanço list
        /// keeps its query order.
        /// </summary>
        private void OrdenarBalancos(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            try
            {
                cosifApuracao.CosifBalancos = cosifApuracao.CosifBalancos.OrderBy(c => c.CodigoContaCosif.NoSimbols().NoAccents().To<long>()).ToList();

            }
            catch (Exception){ }

        }




        /// <summary>
        /// Looks up a chart-of-accounts entry in the entity's company database by trimmed name and
        /// level, always returning an instance and never null. The parent row is found by CatId
        /// equal to FatherNum.
        /// </summary>
        private ChartOfAccount ObterContaDoSAP(RelFinanceiroDocument balancoSAP, Entidade entidade, List<GaldeZa.DI.COSIF.Dominio.CosifBalanceteBalanco> balancos)
        {

            var contasSAP = new ChartOfAccount(entidade.CompanyDb);

            var where = new TableQuery(contasSAP, false);

            var cosifPai = balancos.FirstOrDefault(c => c.CatId == balancoSAP.FatherNum);

            var levelTableAdapter = new TableAdapterField("Levels", "Levels", DbType.Int32);
            TableAdapterField conlumnFatherNum = new TableAdapterField("FatherNum", "FatherNum", 20);

            where.Where.Add(new QueryParam(contasSAP.Collumns[ChartOfAccount.FieldsName.AcctName], eCondition.Equals, balancoSAP.Name.Trim()));

            where.Where.Add(new QueryParam(levelTableAdapter, eCondition.Equals, balancoSAP.Levels));
            
            // A GroupMask of 0 adds no code filter. Otherwise the mask is compared with LIKE and
            // no wildcards are added.
            if (balancoSAP.GroupMask != 0)
                where.Where.Add(new QueryParam(contasSAP.Collumns[ChartOfAccount.FieldsName.AcctCode], eCondition.Like, $"{balancoSAP.GroupMask}"));
            
            // The parent filter applies only when a parent row was found and FatherNum is
            // non-zero.
            if (!cosifPai.IsZeroOrNull() && balancoSAP.FatherNum != 0)
                where.Where.Add(new QueryParam(conlumnFatherNum, eCondition.Like, cosifPai.CodigoContaContabil));

            var conta = contasSAP.FillCollection<ChartOfAccount>(where).FirstOrDefault();

            return conta ?? new ChartOfAccount();
        }

        /// <summary>
        /// At level 1 only the first character is kept, so "1.01" becomes "1". Other levels, or an
        /// empty code, come back unchanged.
        /// </summary>
        private string FormatarCodigoCasoNecessario(string codContaContabil, int level)
        {
            if (level == 1 && !string.IsNullOrEmpty(codContaContabil))
            {
                return codContaContabil[0].ToString();
            }

            return codContaContabil;
        }

        /// <summary>
        /// Reads U_TX_ContaCOSIF for one account from the company database's OACT table, with a
        /// null column read as an empty string. Closing brackets in the database name and quotes in
        /// the account code are doubled before being placed in the text.
        /// </summary>
        private string ObterCodigoContaCosif(string companyDb, string acctCode)
        {
            var consultaSql = ($@"
                select

                    isnull([U_TX_ContaCOSIF], '')

                from [" + companyDb?.Replace("]", "]]") + "]..[OACT]\n" +
                                "where [AcctCode] = '" + acctCode?.Replace("'", "''") + "'").ConvertSql();
            return Connection.Instance.SqlExecuteScalar<string>(consultaSql);
        }

        /// <summary>
        /// Returns the second character, so "+D" gives "D". Shorter input gives "0", and null
        /// throws.
        /// </summary>
        private string tratarCampoNatureza(string natureza)
        {
            if (natureza.Length >= 2)
            {
                return natureza[1].ToString();
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Returns the accounts in the entity's company database whose U_TX_OcultarConta equals
        /// "S". Both procedure loads use this list to drop rows by account code.
        /// </summary>
        private List<ChartOfAccount> ObterContasComParametroOcultarContasNivelAbaixoMarcado(GaldeZa.DI.COSIF.Dominio.CosifApuracao cosifApuracao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(cosifApuracao.EntidadeId);

            var contasSAP = new ChartOfAccount(entidade.CompanyDb);

            var where = new TableQuery(contasSAP, false);

            // The field has no table-column mapping beyond its name, so the filter is applied to
            // the U_TX_OcultarConta column of the chart of accounts.
            var ocultarContaNivelSuperior = new TableAdapterField("U_TX_OcultarConta", "Ocultar Conta", 10);

            where.Where.Add(new QueryParam(ocultarContaNivelSuperior, eCondition.Equals, "S"));


            var conta = contasSAP.FillCollection<ChartOfAccount>(where).ToList();

            return conta;
        }
    }
}
