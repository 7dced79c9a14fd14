/*
 * Builds DAC record type 66, a set of paired initial and final accounting values, and writes it
 * only for annual returns with the balance option on. The constructor registers twenty-six numeric
 * fields with the RegistroDac base. Append then fills some of them from the parameter object's
 * financial document list. It makes two passes over the same twelve liability categories, summing
 * Amount over documents whose CatCode matches each category; the first pass writes Inicial fields
 * and the second writes Final fields. The base AppendLine is called after every category and once
 * more at the end, so the record is written repeatedly as the fields fill in.
 */
using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Extensions;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    /// <summary>
    /// Record type 66; the "66" passed to the base constructor marks it, and since the field
    /// objects live on the instance, values set by one Append call are still there on the next.
    /// </summary>
    public class Tipo66_Dados_Contabeis : RegistroDac
    {
        /// <summary>
        /// Supplies the periodicity, the balance flag and the financial documents Append reads; it
        /// is assigned only after AddFields runs, so anything called from AddFields cannot rely on
        /// it.
        /// </summary>
        private readonly IParametroDac _parametroDac;
        /// <summary>
        /// Categories whose numeric values match the text of a CatCode in the financial documents,
        /// e.g. Fornecedores = 211 goes with CatCode "211". The filters in Append compare against
        /// string literals, not these values, so renumbering a member does not change what is
        /// summed.
        /// </summary>
        public enum Passivo
        {
            Circulante = 210,
            Fornecedores = 211,
            EmprestimosFinanciamentos = 213,
            OutrasContasPassivoCirculante = 215,
            ExigivelLongoPrazo = 230,
            ResultadoExerciciosFuturos = 240,
            PassivoDescoberto = 269,
            PatrimonioLiquido = 270,
            CapitalSocial = 271,
            OutrasContasPatrimonioliquido = 278,
            OutrasContasPatrimonioliquidoValorNegPassivo = 279,
            TotalPassivo = 299,
            LucroLiquidoInicial = 300
        }

        /// <summary>
        /// All twenty-six fields share the same numeric settings and differ only in column name;
        /// they come in Inicial/Final pairs, and AddFields hands them to the base in that paired
        /// order.
        /// </summary>
        readonly NumericoDac _valorAtivoCirculanteInicial = new NumericoDac("VL_ATIVO_CIRCULANTE_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorAtivoCirculanteFinal = new NumericoDac("VL_ATIVO_CIRCULANTE_FIINAL", 14, true, true, 2);
        readonly NumericoDac _valorDisponibilidadeInicial = new NumericoDac("VL_DISPONIBILIDADE_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorDisponibilidadeFinal = new NumericoDac("VL_DISPONIBILIDADE_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorOutrasContasAReceberInicial = new NumericoDac("VL_OUTRAS_CONTAS_A_RECEBER_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorOutrasContasAReceberFinal = new NumericoDac("VL_OUTRAS_CONTAS_A_RECEBER_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorAtivoPermanenteInicial = new NumericoDac("VL_ATIVO_PERMANENTE_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorAtivoPermanenteFinal = new NumericoDac("VL_ATIVO_PERMANENTE_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorAtivoImobilizadoInicial = new NumericoDac("VL_ATIVO_IMOBILIZADO_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorAtivoImobilizadoFinal = new NumericoDac("VL_ATIVO_IMOBILIZADO_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorPassivoCirculanteInicial = new NumericoDac("VL_PASSIVO_CIRCULANTE_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorPassivoCirculanteFinal = new NumericoDac("VL_PASSIVO_CIRCULANTE_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorFornecedorInicial = new NumericoDac("VL_FORNECEDOR_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorFornecedorFinal = new NumericoDac("VL_FORNECEDOR_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorEmprestimosFinanciamentosInicial = new NumericoDac("VL_EMPRESTIMOS_FINANCIAMENTOS_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorEmprestimosFinanciamentosFinal = new NumericoDac("VL_EMPRESTIMOS_FINANCIAMENTOS_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorOutrasContasAPagarInicial = new NumericoDac("VL_OUTRAS_CONTAS_APAGAR_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorOutrasContasAPagarFinal = new NumericoDac("VL_OUTRAS_CONTAS_APAGAR_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorPatrimonioLiquidoInicial = new NumericoDac("VL_PATRIMONIO_LIQUIDO_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorPatrimonioLiquidoFinal = new NumericoDac("VL_PATRIMONIO_LIQUIDO_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorTotalDoPassivoInicial = new NumericoDac("VL_TOTAL_DO_PASSIVO_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorTotalDoPassivoFinal = new NumericoDac("VL_TOTAL_DO_PASSIVO_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorLucroBrutoInicial = new NumericoDac("VL_LUCRO_BRUTO_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorLucroBrutoFinal = new NumericoDac("VL_LUCRO_BRUTO_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorLucroLiquidoInicial = new NumericoDac("VL_LUCRO_LIQUIDO_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorLucroLiquidoFinal = new NumericoDac("VL_LUCRO_LIQUIDO_FINAL", 14, true, true, 2);

        /// <summary>
        /// Passes the record code "66" to the base and registers the fields; parametroDac is stored
        /// without a null check, so a null argument only surfaces when Append reads from it.
        /// </summary>
        public Tipo66_Dados_Contabeis(IParametroDac parametroDac) : base("66")
        {
            AddFields();
            _parametroDac = parametroDac;
        }

        /// <summary>
        /// Registers every field with the base, one AddField call per field, in the same
        /// Inicial-then-Final order as the declarations.
        /// </summary>
        private void AddFields()
        {
            AddField(_valorAtivoCirculanteInicial);
            AddField(_valorAtivoCirculanteFinal);
            AddField(_valorDisponibilidadeInicial);
            AddField(_valorDisponibilidadeFinal);
            AddField(_valorOutrasContasAReceberInicial);
            AddField(_valorOutrasContasAReceberFinal);
            AddField(_valorAtivoPermanenteInicial);
            AddField(_valorAtivoPermanenteFinal);
            AddField(_valorAtivoImobilizadoInicial);
            AddField(_valorAtivoImobilizadoFinal);
            AddField(_valorPassivoCirculanteInicial);
            AddField(_valorPassivoCirculanteFinal);
            AddField(_valorFornecedorInicial);
            AddField(_valorFornecedorFinal);
            AddField(_valorEmprestimosFinanciamentosInicial);
            AddField(_valorEmprestimosFinanciamentosFinal);
            AddField(_valorOutrasContasAPagarInicial);
            AddField(_valorOutrasContasAPagarFinal);
            AddField(_valorPatrimonioLiquidoInicial);
            AddField(_valorPatrimonioLiquidoFinal);
            AddField(_valorTotalDoPassivoInicial);
            AddField(_valorTotalDoPassivoFinal);
            AddField(_valorLucroBrutoInicial);
            AddField(_valorLucroBrutoFinal);
            AddField(_valorLucroLiquidoInicial);
            AddField(_valorLucroLiquidoFinal);
        }


        /// <summary>
        /// Fills Inicial fields in a first pass and Final fields in a second, both from the same
        /// RelFinanceiroDocumentAtivoPassivo list with the same CatCode filters, so for any
        /// category both passes compute the same sum.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Any periodicity other than Anual writes nothing, and all fields keep whatever values
            // they already held.
            if (_parametroDac.Periodicidade != PeriodicidadeDacEnum.Anual)
                return;
            // Even for an annual return the record is skipped unless BalancoCheck is true; both
            // checks run before any field is touched.
            if (!_parametroDac.BalancoCheck)
                return;

            // A one-element array of anonymous objects whose Detalhamentos lists twelve
            // categories; this list order decides which switch cases run, in what sequence, and
            // when each AppendLine call happens.
            var listPassivo = new[]
            {
                 new {
                    Detalhamentos = new[]
                    {
                        new { TipoValor = Passivo.Circulante },
                        new { TipoValor = Passivo.Fornecedores },
                        new { TipoValor = Passivo.EmprestimosFinanciamentos },
                        new { TipoValor = Passivo.OutrasContasPassivoCirculante },
                        new { TipoValor = Passivo.ExigivelLongoPrazo },
                        new { TipoValor = Passivo.ResultadoExerciciosFuturos },
                        new { TipoValor = Passivo.PassivoDescoberto },
                        new { TipoValor = Passivo.PatrimonioLiquido },
                        new { TipoValor = Passivo.CapitalSocial },
                        new { TipoValor = Passivo.OutrasContasPatrimonioliquido },
                        new { TipoValor = Passivo.OutrasContasPatrimonioliquidoValorNegPassivo },
                        new { TipoValor = Passivo.TotalPassivo },
                    }
                }
            };

            // The array built above always has one element, so this returns it and the block below
            // runs.
            var passivoDetalhe = listPassivo.FirstOrDefault();

            if (passivoDetalhe != null)
            {
                foreach (var passivo in passivoDetalhe.Detalhamentos)
                {
                    // Read again on every iteration; if the property returns null, LINQ's Where
                    // throws ArgumentNullException.
                    var relFinancialDocs = _parametroDac.RelFinanceiroDocumentAtivoPassivo;

                    // Each case sums Amount over documents with one CatCode, and a sum with no
                    // matches is 0. Example: CatCode "211" amounts 100.00 and 50.00 give 150.00,
                    // which is stored in _valorFornecedorInicial.
                    switch (passivo.TipoValor)
                    {
                        case Passivo.Circulante:
                            var valorAtivoCirculanteInicial = relFinancialDocs
                                .Where(c => c.CatCode == "210")
                                .Sum(c => c.Amount);

                            // Only a positive sum is stored, so a zero or negative total leaves
                            // the field with its earlier value; amounts 100.00 and -100.00 sum to
                            // 0 and change nothing.
                            if (valorAtivoCirculanteInicial > 0)
                                _valorPassivoCirculanteInicial.Value = valorAtivoCirculanteInicial;
                            break;

                        case Passivo.Fornecedores:
                            var valorFornecedorInicial = relFinancialDocs
                                .Where(c => c.CatCode == "211")
                                .Sum(c => c.Amount);

                            if (valorFornecedorInicial > 0)
                                _valorFornecedorInicial.Value = valorFornecedorInicial;
                            break;

                        case Passivo.EmprestimosFinanciamentos:
                            var valorEmprestimosFinanciamentosInicial = relFinancialDocs
                                .Where(c => c.CatCode == "213")
                                .Sum(c => c.Amount);

                            if (valorEmprestimosFinanciamentosInicial > 0)
                                _valorEmprestimosFinanciamentosInicial.Value = valorEmprestimosFinanciamentosInicial;
                            break;

                        case Passivo.OutrasContasPassivoCirculante:
                            var valorPassivoCirculanteInicial = relFinancialDocs
                                .Where(c => c.CatCode == "215")
                                .Sum(c => c.Amount);

                            if (valorPassivoCirculanteInicial > 0)
                                _valorOutrasContasAPagarInicial.Value = valorPassivoCirculanteInicial;
                            break;

                        // The target field is chosen per case, not derived from the code: 230 goes
                        // to _valorDisponibilidadeInicial, 240 to _valorAtivoPermanenteInicial,
                        // 269 to _valorAtivoImobilizadoInicial, 271 to _valorLucroBrutoInicial and
                        // 278 to _valorOutrasContasAReceberInicial.
                        case Passivo.ExigivelLongoPrazo: //230
                            var valorDisponibilidadeInicial = relFinancialDocs
                                .Where(c => c.CatCode == "230")
                                .Sum(c => c.Amount);

                            if (valorDisponibilidadeInicial > 0)
                                _valorDisponibilidadeInicial.Value = valorDisponibilidadeInicial;
                            break;

                        case Passivo.ResultadoExerciciosFuturos: //240
                            var valorAtivoPermanenteInicial = relFinancialDocs
                                .Where(c => c.CatCode == "240")
                                .Sum(c => c.Amount);

                            if (valorAtivoPermanenteInicial > 0)
                                _valorAtivoPermanenteInicial.Value = valorAtivoPermanenteInicial;
                            break;

                        case Passivo.PassivoDescoberto: //269
                            var valorAtivoImobilizadoInicial = relFinancialDocs
                                .Where(c => c.CatCode == "269")
                                .Sum(c => c.Amount);

                            if (valorAtivoImobilizadoInicial > 0)
                                _valorAtivoImobilizadoInicial.Value = valorAtivoImobilizadoInicial;
                            break;

                        case Passivo.PatrimonioLiquido: //270
                            var valorPatrimonioLiquidoInicial = relFinancialDocs
                                .Where(c => c.CatCode == "270")
                                .Sum(c => c.Amount);

                            if (valorPatrimonioLiquidoInicial > 0)
                                _valorPatrimonioLiquidoInicial.Value = valorPatrimonioLiquidoInicial;
                            break;
                        case Passivo.CapitalSocial: //271
                            var valorLucroBrutoInicial = relFinancialDocs
                                .Where(c => c.CatCode == "271")
                                .Sum(c => c.Amount);

                            if (valorLucroBrutoInicial > 0)
                                _valorLucroBrutoInicial.Value = valorLucroBrutoInicial;
                            break;

                        case Passivo.OutrasContasPatrimonioliquido: //278
                            var valorOutrasContasAReceberInicial = relFinancialDocs
                                .Where(c => c.CatCode == "278")
                                .Sum(c => c.Amount);

                            if (valorOutrasContasAReceberInicial > 0)
                                _valorOutrasContasAReceberInicial.Value = valorOutrasContasAReceberInicial;
                            break;

                        // Codes 215 and 279 both write _valorOutrasContasAPagarInicial. Because
                        // 279 comes later in Detalhamentos, a positive 279 sum replaces the 215
                        // value, while a zero or negative one leaves it; for example, 215 summing
                        // to 80.00 and 279 to 30.00 ends at 30.00.
                        case Passivo.OutrasContasPatrimonioliquidoValorNegPassivo: //279
                            var valorOutrasContasAPagarInicial = relFinancialDocs
                                .Where(c => c.CatCode == "279")
                                .Sum(c => c.Amount);

                            if (valorOutrasContasAPagarInicial > 0)
                                _valorOutrasContasAPagarInicial.Value = valorOutrasContasAPagarInicial;
                            break;

                        // Unlike the other cases, the total is stored without the positive check,
                        // so a zero or negative sum overwrites the field.
                        case Passivo.TotalPassivo: //299
                            _valorTotalDoPassivoInicial.Value = relFinancialDocs
                                .Where(c => c.CatCode == "299")
                                .Sum(c => c.Amount);
                            break;

                        case Passivo.LucroLiquidoInicial: //300
                            _valorLucroLiquidoInicial.Value = relFinancialDocs
                                .Where(c => c.CatCode == "300")
                                .Sum(c => c.Amount);
                            break;
                    }

                    // Called after every category rather than once per pass, so this pass makes
                    // twelve calls, each seeing the fields as filled up to that category.
                    AppendLine(stringBuilder);
                }
            }

            var resumoApuracaoIcms = _parametroDac.ResumoApuracaoIcms;

            // Same single element as before; the second pass walks the same twelve categories to
            // fill the Final fields.
            passivoDetalhe = listPassivo.FirstOrDefault();

            if (passivoDetalhe != null)
            {
                foreach (var passivo in passivoDetalhe.Detalhamentos)
                {
                    // Same list and same CatCode filters as the first pass, so each Final field
                    // receives the sum its Inicial counterpart received, under the same
                    // positive-only rule.
                    var relFinancialDocs = _parametroDac.RelFinanceiroDocumentAtivoPassivo;

                    switch (passivo.TipoValor)
                    {
                        case Passivo.Circulante:
                            var valorAtivoCirculanteFinal = relFinancialDocs
                                .Where(c => c.CatCode == "210")
                                .Sum(c => c.Amount);

                            // As in the first pass, only a positive sum replaces the stored value.
                            if (valorAtivoCirculanteFinal > 0)
                                _valorPassivoCirculanteFinal.Value = valorAtivoCirculanteFinal;
                            break;

                        case Passivo.Fornecedores:
                            var valorFornecedorFinal = relFinancialDocs
                                .Where(c => c.CatCode == "211")
                                .Sum(c => c.Amount);

                            if (valorFornecedorFinal > 0)
                                _valorFornecedorFinal.Value = valorFornecedorFinal;
                            break;

                        case Passivo.EmprestimosFinanciamentos:
                            var valorEmprestimosFinanciamentosFinal = relFinancialDocs
                                .Where(c => c.CatCode == "213")
                                .Sum(c => c.Amount);

                            if (valorEmprestimosFinanciamentosFinal > 0)
                                _valorEmprestimosFinanciamentosFinal.Value = valorEmprestimosFinanciamentosFinal;
                            break;

                        case Passivo.OutrasContasPassivoCirculante:
                            var valorPassivoCirculanteFinal = relFinancialDocs
                                .Where(c => c.CatCode == "215")
                                .Sum(c => c.Amount);

                            if (valorPassivoCirculanteFinal > 0)
                                _valorOutrasContasAPagarFinal.Value = valorPassivoCirculanteFinal;
                            break;

                        // Code 230 lands in _valorDisponibilidadeFinal, matching the field the
                        // first pass used for its Inicial value.
                        case Passivo.ExigivelLongoPrazo:
                            var valorDisponibilidadeFinal = relFinancialDocs
                                .Where(c => c.CatCode == "230")
                                .Sum(c => c.Amount);
                            if (valorDisponibilidadeFinal > 0)
                                _valorDisponibilidadeFinal.Value = valorDisponibilidadeFinal;
                            break;

                        case Passivo.ResultadoExerciciosFuturos:
                            var valorAtivoPermanenteFinal = relFinancialDocs
                                .Where(c => c.CatCode == "240")
                                .Sum(c => c.Amount);

                            if (valorAtivoPermanenteFinal > 0)
                                _valorAtivoPermanenteFinal.Value = valorAtivoPermanenteFinal;
                            break;

                        case Passivo.PassivoDescoberto:
                            var valorAtivoImobilizadoFinal = relFinancialDocs
                                .Where(c => c.CatCode == "269")
                                .Sum(c => c.Amount);

                            if (valorAtivoImobilizadoFinal > 0)
                                _valorAtivoImobilizadoFinal.Value = valorAtivoImobilizadoFinal;
                            break;

                        case Passivo.PatrimonioLiquido:
                            var valorPatrimonioLiquidoFinal = relFinancialDocs
                                .Where(c => c.CatCode == "270")
                                .Sum(c => c.Amount);

                            if (valorPatrimonioLiquidoFinal > 0)
                                _valorPatrimonioLiquidoFinal.Value = valorPatrimonioLiquidoFinal;
                            break;

                        case Passivo.CapitalSocial:
                            var valorLucroBrutoFinal = relFinancialDocs
                                .Where(c => c.CatCode == "271")
                                .Sum(c => c.Amount);

                            if (valorLucroBrutoFinal > 0)
                                _valorLucroBrutoFinal.Value = valorLucroBrutoFinal;
                            break;

                        case Passivo.OutrasContasPatrimonioliquido:
                            var valorOutrasContasAReceberFinal = relFinancialDocs
                                .Where(c => c.CatCode == "278")
                                .Sum(c => c.Amount);

                            if (valorOutrasContasAReceberFinal > 0)
                                _valorOutrasContasAReceberFinal.Value = valorOutrasContasAReceberFinal;
                            break;

                        // As in the first pass, a positive 279 sum replaces the 215 value written
                        // earlier in this loop to _valorOutrasContasAPagarFinal.
                        case Passivo.OutrasContasPatrimonioliquidoValorNegPassivo:
                            var valorOutrasContasAPagarFinal = relFinancialDocs
                                .Where(c => c.CatCode == "279")
                                .Sum(c => c.Amount);

                            if (valorOutrasContasAPagarFinal > 0)
                                _valorOutrasContasAPagarFinal.Value = valorOutrasContasAPagarFinal;
                            break;

                        // Stored even when the sum is zero or negative, exactly as for the Inicial
                        // total.
                        case Passivo.TotalPassivo:
                            _valorTotalDoPassivoFinal.Value = relFinancialDocs
                                .Where(c => c.CatCode == "299")
                                .Sum(c => c.Amount);
                            break;

                        case Passivo.LucroLiquidoInicial:
                            _valorLucroLiquidoFinal.Value = relFinancialDocs
                                .Where(c => c.CatCode == "300")
                                .Sum(c => c.Amount);
                            break;
                    }

                    // Twelve more calls, bringing this Append to twenty-four before the final call
                    // below.
                    AppendLine(stringBuilder);
                }
            }

            // One last call after both passes, so a full Append makes twenty-five AppendLine
            // calls, while the early returns at the top make none.
            AppendLine(stringBuilder);
        }
    }
}
