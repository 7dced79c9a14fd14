/*
 * Loads an Excel workbook into an in-memory K030 period. The import resets the period's three
 * lists, reads each sheet into a DataTable, and routes sheets named K100, K200, K210 and K300 to
 * fillers. Each filler creates objects with DBGaldeZa.CreateObject, reads cells by the
 * FieldsDescription labels used as column headers, and turns free text into the one-letter codes
 * from ConglomeradosEconomicosConstantes. K210 rows are attached to K200 objects that must already
 * be loaded. The import saves nothing. SalvarConfK300 separately replaces the stored K300 entity
 * configuration of a period.
 */
using Obberel.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Excel;
using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicosServicos
    {
        /// <summary>
        /// Replaces the three lists first, so items left from an earlier import on the same period
        /// object are dropped rather than merged.
        /// </summary>
        public void ImpotarArquivoExcel(string diretorio, ConglomeradoEconomicoPeriodoK030 periodo)
        {
            periodo.EmpresasConsolidadas = new List<ConglomeradoEconomicoEmpresaConsolidadaK100>();
            periodo.SaldoContasConsolidadas = new List<ConglomeradoEconomicoSaldoContaK300>();
            periodo.PlanosDeContas = new List<ConglomeradoEconomicoPlanoDeContaK200>();

            ImportadorDeExcel importadorDeExcel = new ImportadorDeExcel();

            var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorio, false);
            PreencherPeriodos(listaDataTable, periodo);
        }

        /// <summary>
        /// Sheets are handled in the order the reader returns them, and names are compared exactly,
        /// so "k200" or any other sheet is ignored. K210 looks up accounts in PlanosDeContas, so
        /// the K200 sheet has to come before K210 or each mapping group fails with its not-found
        /// exception.
        /// </summary>
        private void PreencherPeriodos(List<DataTable> listaDataTable, ConglomeradoEconomicoPeriodoK030 periodo)
        {
            foreach (var dt in listaDataTable)
            {
                if (dt.TableName == "K100")
                {
                    PreecherEmpresa(dt, periodo);
                }

                if (dt.TableName == "K200")
                {
                    PreecherPlanoDeConta(dt, periodo);
                }

                if (dt.TableName == "K210")
                {
                    PreencherMapeamentoPlanoDeContas(dt, periodo);
                }

                if (dt.TableName == "K300")
                {
                    PreecherSaldoDeConta(dt, periodo);
                }
            }
        }

        /// <summary>
        /// One K300 object per row, appended to SaldoContasConsolidadas. Values arrive as strings
        /// and are converted with To&lt;decimal&gt;. Only ParametroEcdId is taken from the period;
        /// Id and BlocoKPeriodoId stay as CreateObject left them.
        /// </summary>
        private void PreecherSaldoDeConta(DataTable dataTable, ConglomeradoEconomicoPeriodoK030 periodo)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                ConglomeradoEconomicoSaldoContaK300 conglomeradoEconomicoSaldoContaK300 = DBGaldeZa.CreateObject<ConglomeradoEconomicoSaldoContaK300>();
                conglomeradoEconomicoSaldoContaK300.CodigoPlanoDeConta = row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.CodigoPlanoDeConta);
                conglomeradoEconomicoSaldoContaK300.DescPlanoDeConta = row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.DescPlanoDeConta);
                conglomeradoEconomicoSaldoContaK300.ValorAglutinado = row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.ValorAglutinado).To<decimal>();
                conglomeradoEconomicoSaldoContaK300.SituacaoAglutinado = ObterSituacao(row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.SituacaoAglutinado));
                conglomeradoEconomicoSaldoContaK300.ValorEliminado = row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.ValorEliminado).To<decimal>();
                conglomeradoEconomicoSaldoContaK300.SituacaoEliminado = ObterSituacao(row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.SituacaoEliminado));
                conglomeradoEconomicoSaldoContaK300.ValorConsolidado = row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.ValorConsolidado).To<decimal>();
                conglomeradoEconomicoSaldoContaK300.SituacaoConsolidado = ObterSituacao(row.Field<string>(ConglomeradoEconomicoSaldoContaK300.FieldsDescription.SituacaoConsolidado));
                conglomeradoEconomicoSaldoContaK300.ParametroEcdId = periodo.ParametroEcdId;
                periodo.SaldoContasConsolidadas.Add(conglomeradoEconomicoSaldoContaK300);
            }
        }

        /// <summary>
        /// Upper-cases the text, removes spaces and compares it with the upper-cased labels. For
        /// example, " credor " becomes "CREDOR" and returns "C", and "Devedor" returns "D". Any
        /// other text, such as "Cred", is returned unchanged in its original form. A null cell
        /// makes ToUpper throw.
        /// </summary>
        private string ObterSituacao(string field)
        {
            if (field.ToUpper().Replace(" ", "") == ConglomeradosEconomicosConstantes.Situacao[ConglomeradosEconomicosConstantes.CREDOR].ToUpper())
                return ConglomeradosEconomicosConstantes.CREDOR;

            if (field.ToUpper().Replace(" ", "") == ConglomeradosEconomicosConstantes.Situacao[ConglomeradosEconomicosConstantes.DEVEDOR].ToUpper())
                return ConglomeradosEconomicosConstantes.DEVEDOR;

            return field;
        }

        /// <summary>
        /// One K200 object per row, appended to PlanosDeContas. NaturazaDaConta and NivelDaConta
        /// are converted to int, TipoDaConta is reduced to A or S, and the other cells are copied
        /// as text.
        /// </summary>
        private void PreecherPlanoDeConta(DataTable dataTable, ConglomeradoEconomicoPeriodoK030 periodo)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                ConglomeradoEconomicoPlanoDeContaK200 conglomeradoEconomicoPlanoDeContaK200 = DBGaldeZa.CreateObject<ConglomeradoEconomicoPlanoDeContaK200>();
                conglomeradoEconomicoPlanoDeContaK200.NaturazaDaConta = row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.NaturazaDaConta).To<int>();
                conglomeradoEconomicoPlanoDeContaK200.TipoDaConta = ObterTipoDeConta(row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.TipoDaConta));
                conglomeradoEconomicoPlanoDeContaK200.NivelDaConta = row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.NivelDaConta).To<int>();
                conglomeradoEconomicoPlanoDeContaK200.CodigoPlanoDeConta = row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.CodigoPlanoDeConta);
                conglomeradoEconomicoPlanoDeContaK200.DescPlanoDeConta = row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.DescPlanoDeConta);
                conglomeradoEconomicoPlanoDeContaK200.CodigoPlanoDeContaSup = row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.CodigoPlanoDeContaSup);
                conglomeradoEconomicoPlanoDeContaK200.DescPlanoDeContaSup = row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.DescPlanoDeContaSup);
                conglomeradoEconomicoPlanoDeContaK200.Nome = row.Field<string>(ConglomeradoEconomicoPlanoDeContaK200.FieldsDescription.Nome);
                conglomeradoEconomicoPlanoDeContaK200.ParametroEcdId = periodo.ParametroEcdId;
                periodo.PlanosDeContas.Add(conglomeradoEconomicoPlanoDeContaK200);
            }
        }

        /// <summary>
        /// Groups K210 rows by their account-code cell. Each group is matched to the first K200 in
        /// the period with the same code, compared exactly and case-sensitively. For example, three
        /// rows with code "1.01" and one with "1.02" make two groups and two lookups. The first
        /// group without a match stops the import with an exception, and groups already attached
        /// stay attached.
        /// </summary>
        private void PreencherMapeamentoPlanoDeContas(DataTable dataTable, ConglomeradoEconomicoPeriodoK030 periodo)
        {
            var mapeamentosPorPlanoDeConta = from row in dataTable.AsEnumerable()
                                             group row by row.Field<string>(ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsDescription.CodigoPlanoDeConta) into mapeamentoPlanoContas
                                             select mapeamentoPlanoContas;

            foreach (var mapeamentosPlanoContas in mapeamentosPorPlanoDeConta)
            {

                var planoDeContaK200 = periodo.PlanosDeContas.Where(c => c.CodigoPlanoDeConta == mapeamentosPlanoContas.Key).FirstOrDefault();
                if (planoDeContaK200 == null)
                    throw new Exception($"Não foi encontrado registro k200 com o código de conta [{mapeamentosPlanoContas.Key}].");

                // Mapping rows go into the matched K200's own collection, not into a list on the
                // period.
                foreach (DataRow row in mapeamentosPlanoContas)
                {
                    ConglomeradoEconomicoMapeamentoPlanoDeContaK210 conglomeradoEconomicoMapeamentoPlanoDeContaK210 = DBGaldeZa.CreateObject<ConglomeradoEconomicoMapeamentoPlanoDeContaK210>();
                    conglomeradoEconomicoMapeamentoPlanoDeContaK210.CodigoDaEmpresa = row.Field<string>(ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsDescription.CodigoDaEmpresa).To<int>();
                    conglomeradoEconomicoMapeamentoPlanoDeContaK210.NomeDaEmpresa = row.Field<string>(ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsDescription.NomeDaEmpresa).To<string>();
                    conglomeradoEconomicoMapeamentoPlanoDeContaK210.CondigoDaConta = row.Field<string>(ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsDescription.CondigoDaConta).To<string>();
                    conglomeradoEconomicoMapeamentoPlanoDeContaK210.DescricaoDaConta = row.Field<string>(ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsDescription.DescricaoDaConta).To<string>();
                    planoDeContaK200.ConglomeradoEconomicoMapeamentoPlanoDeContasK210.Add(conglomeradoEconomicoMapeamentoPlanoDeContaK210);
                }
            }
        }

        /// <summary>
        /// Returns "A" when the cleaned text equals the upper-cased label "ANALÍTICA" or the bare
        /// code "A". Everything else returns "S", including "Sintética", a blank cell and an
        /// unaccented "analitica", whose upper form "ANALITICA" matches neither. A null cell
        /// throws.
        /// </summary>
        private string ObterTipoDeConta(string field)
        {
            if (field.ToUpper().Replace(" ", "") == ConglomeradosEconomicosConstantes.TipoDeConta[ConglomeradosEconomicosConstantes.ANALITICA].ToUpper())
                return ConglomeradosEconomicosConstantes.ANALITICA;

            if (field.ToUpper().Replace(" ", "") == ConglomeradosEconomicosConstantes.ANALITICA)
                return ConglomeradosEconomicosConstantes.ANALITICA;

            return ConglomeradosEconomicosConstantes.SINTETICA;
        }

        /// <summary>
        /// One K100 object per row, appended to EmpresasConsolidadas. The CNPJ keeps only what
        /// remains after removing hyphens, dots and slashes, so "11.222.333/0001-44" becomes
        /// "11222333000144". A null CNPJ cell makes Replace throw. The two dates are parsed by
        /// SpedContabilHelpers.ExtrairData.
        /// </summary>
        private void PreecherEmpresa(DataTable dataTable, ConglomeradoEconomicoPeriodoK030 periodo)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                ConglomeradoEconomicoEmpresaConsolidadaK100 conglomeradoEconomicoEmpresaConsolidadaK100 = DBGaldeZa.CreateObject<ConglomeradoEconomicoEmpresaConsolidadaK100>();
                conglomeradoEconomicoEmpresaConsolidadaK100.CodigoDaEmpresa = row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.CodigoDaEmpresa).To<int>();
                conglomeradoEconomicoEmpresaConsolidadaK100.NomeDaEmpresa = row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.NomeDaEmpresa);
                conglomeradoEconomicoEmpresaConsolidadaK100.Cnpj = row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.Cnpj).Replace("-", "").Replace(".", "").Replace("/", "");
                conglomeradoEconomicoEmpresaConsolidadaK100.Pais = row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.Pais);
                conglomeradoEconomicoEmpresaConsolidadaK100.EventoSocietario = ObterEventoDocietario(row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.EventoSocietario));
                conglomeradoEconomicoEmpresaConsolidadaK100.PercentualDeParticipacao = row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.PercentualDeParticipacao).To<decimal>();
                conglomeradoEconomicoEmpresaConsolidadaK100.PercentualDeConsolidacao = row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.PercentualDeConsolidacao).To<decimal>();
                conglomeradoEconomicoEmpresaConsolidadaK100.DataInicial = SpedContabilHelpers.SpedContabilHelpers.ExtrairData(row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.DataInicial));
                conglomeradoEconomicoEmpresaConsolidadaK100.DataFinal = SpedContabilHelpers.SpedContabilHelpers.ExtrairData(row.Field<string>(ConglomeradoEconomicoEmpresaConsolidadaK100.FieldsDescription.DataFinal));
                conglomeradoEconomicoEmpresaConsolidadaK100.ParametroEcdId = periodo.ParametroEcdId;
                periodo.EmpresasConsolidadas.Add(conglomeradoEconomicoEmpresaConsolidadaK100);
            }
        }

        /// <summary>
        /// Returns "S" when the cleaned text is "SIM" or "S", so " sim " and "s" both give "S".
        /// Every other non-null value, such as "Não" or an empty string, gives "N". A null cell
        /// throws on ToUpper.
        /// </summary>
        private string ObterEventoDocietario(string field)
        {
            if (field.ToUpper().Replace(" ", "") == ConglomeradosEconomicosConstantes.Evento[ConglomeradosEconomicosConstantes.COM_EVENTO_SOCIETARIO].ToUpper() || field.ToUpper().Replace(" ", "") == ConglomeradosEconomicosConstantes.COM_EVENTO_SOCIETARIO)
                return ConglomeradosEconomicosConstantes.COM_EVENTO_SOCIETARIO;

            return ConglomeradosEconomicosConstantes.SEM_EVENTO_SOCIETARIO;
        }

        /// <summary>
        /// Replaces the entity configuration of a period. It deletes every stored row with
        /// BlocoK030PeriodoId equal to the period Id, then creates one row per tuple, with Item1 as
        /// IdEntidade and Item2 as NomeEntidade. An empty list therefore just clears the
        /// configuration, and duplicate tuples become duplicate rows.
        /// </summary>
        public void SalvarConfK300(List<Tuple<int, string>> entidades, ConglomeradoEconomicoPeriodoK030 conglomeradoEconomicoPeriodoK030)
        {

            // Deletion runs row by row before any new row is built, so the old rows are gone even
            // if the later save fails.
            DBGaldeZa.GetAll<ConglomeradoEconomicoConfEntidadeK300>(new KeyValuePair<string, object>(
                ConglomeradoEconomicoConfEntidadeK300.FieldsName.BlocoK030PeriodoId, conglomeradoEconomicoPeriodoK030.Id)).ForEach(x => x.Remove());

            var confEntidades = new List<ConglomeradoEconomicoConfEntidadeK300>();
            foreach (var entidade in entidades)
            {
                var idEntidade = entidade.Item1;
                var nomeEntidade = entidade.Item2;

                var confEntidade = DBGaldeZa.CreateObject<ConglomeradoEconomicoConfEntidadeK300>();
                confEntidade.IdEntidade = idEntidade;
                confEntidade.NomeEntidade = nomeEntidade;
                confEntidade.BlocoK030PeriodoId = conglomeradoEconomicoPeriodoK030.Id;

                confEntidades.Add(confEntidade);
            }

            // All new rows are written in a single SaveLines call after the loop.
            DBGaldeZa.SaveLines(confEntidades);
        }
    }
}
