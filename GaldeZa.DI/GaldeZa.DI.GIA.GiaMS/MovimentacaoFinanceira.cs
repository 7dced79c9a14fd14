/*
 * Defines the GIA-MS record with code 12, made of 31 numeric fields of width 13 followed by two
 * date fields. The constructor passes the code to the base record and then registers every field
 * through AddFields, so the field list is complete before any Append runs. Each Append call sets
 * all 33 field values to null and asks the base to write a single line from them. It reads neither
 * the parent key arguments nor any movement data. The field objects are per-instance state, so
 * values persist between calls until the next reset.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class MovimentacaoFinanceira : RegistroGiaMs
    {
        /// <summary>
        /// Each numeric field gets an identifier string and a width of 13. All 31 numeric fields
        /// here share that width, so changing the width means editing each declaration.
        /// </summary>
        private readonly NumericoGiaMs _valorReceitasServicos = new NumericoGiaMs("Gia_ValorReceitasServicos", 13);
        private readonly NumericoGiaMs _valorEmprestimoBancario = new NumericoGiaMs("Gia_ValorEmprestimoBancario", 13);
        private readonly NumericoGiaMs _valorAumentoCapitalDinheiro = new NumericoGiaMs("Gia_ValorAumentoCapitalDinheiro", 13);
        private readonly NumericoGiaMs _valorReceitasFinanceiras = new NumericoGiaMs("Gia_ValorReceitasFinanceiras", 13);
        private readonly NumericoGiaMs _valorOutrosIngressosRecursos = new NumericoGiaMs("Gia_ValorOUtrosIngressosRecursos", 13);
        private readonly NumericoGiaMs _valorTotalIngressosRecursos = new NumericoGiaMs("Gia_ValorTotalIngressosRecursos", 13);
        private readonly NumericoGiaMs _valorProLabore = new NumericoGiaMs("Gia_ValorProLabore", 13);
        private readonly NumericoGiaMs _valorComissaoSalarioOrdenado = new NumericoGiaMs("Gia_ValorComissaoSalarioOrdenado", 13);
        private readonly NumericoGiaMs _valorEncargosSociais = new NumericoGiaMs("Gia_ValorEncargosSociais", 13);
        private readonly NumericoGiaMs _valorHonorariosContabeis = new NumericoGiaMs("Gia_ValorHonorariosContabeis", 13);
        private readonly NumericoGiaMs _valorCombustiveisLubrificantes = new NumericoGiaMs("Gia_ValorCombustiveisLubrificantes", 13);
        private readonly NumericoGiaMs _valorTributosFederais = new NumericoGiaMs("Gia_ValorTributosFederais", 13);
        private readonly NumericoGiaMs _valorTributosEstaduais = new NumericoGiaMs("Gia_ValorTributosEstaduais", 13);
        private readonly NumericoGiaMs _valorTributosMunicipais = new NumericoGiaMs("Gia_ValorTributosMunicipais", 13);
        private readonly NumericoGiaMs _valorAguaTelefone = new NumericoGiaMs("Gia_ValorAguaTelefone", 13);
        private readonly NumericoGiaMs _valorEnergiaEletrica = new NumericoGiaMs("Gia_ValorEnergiaEletrica", 13);
        private readonly NumericoGiaMs _valorAluguelCondominio = new NumericoGiaMs("Gia_ValorAluguelCondominio", 13);
        private readonly NumericoGiaMs _valorServicosProfissionais = new NumericoGiaMs("Gia_ValorServicosProfissionais", 13);
        private readonly NumericoGiaMs _valorSeguros = new NumericoGiaMs("Gia_ValorSeguros", 13);
        private readonly NumericoGiaMs _valorPagamentosEmprestimos = new NumericoGiaMs("Gia_ValorPagamentosEmprestimos", 13);
        private readonly NumericoGiaMs _valorDespesasBancarias = new NumericoGiaMs("Gia_ValorDespesasBancarias", 13);
        private readonly NumericoGiaMs _valorOutrasDespesasPagamentos = new NumericoGiaMs("Gia_ValorOutrasDespesasPagamentos", 13);
        private readonly NumericoGiaMs _valorSaidasRecursos = new NumericoGiaMs("Gia_ValorSaidasRecursos", 13);
        private readonly NumericoGiaMs _saldoCaixaInicial = new NumericoGiaMs("Gia_SaldoCaixaInicial", 13);
        private readonly NumericoGiaMs _saldoCaixaFinal = new NumericoGiaMs("Gia_SaldoCaixaFinal", 13);
        private readonly NumericoGiaMs _saldoBancoInicial = new NumericoGiaMs("Gia_SaldoBancoInicial", 13);
        private readonly NumericoGiaMs _saldoBancoFinal = new NumericoGiaMs("Gia_SaldoBancoFinal", 13);
        private readonly NumericoGiaMs _fornecedoresPagarInicial = new NumericoGiaMs("Gia_FornecedoresPagarInicial", 13);
        private readonly NumericoGiaMs _fornecedoresPagarFinal = new NumericoGiaMs("Gia_FornecedoresPagarFinal", 13);
        private readonly NumericoGiaMs _duplicatasReceberInicial = new NumericoGiaMs("Gia_DuplicatasReceberInicial", 13);
        private readonly NumericoGiaMs _duplicatasReceberFinal = new NumericoGiaMs("Gia_DuplicatasReceberFinal", 13);
        /// <summary>
        /// The two date fields take only an identifier and no width argument, unlike the numeric
        /// fields above.
        /// </summary>
        private readonly NumericoDataGiaMs _dataInicialPeriodoReferencia = new NumericoDataGiaMs("Gia_DataInicialPeriodoReferencia");
        private readonly NumericoDataGiaMs _dataFinalPeriodoReferencia = new NumericoDataGiaMs("Gia_DataFinalPeriodoReferencia");

        /// <summary>
        /// Record code 12 goes to the base record first; the fields are added afterwards, inside
        /// the constructor body.
        /// </summary>
        public MovimentacaoFinanceira() : base("12")
        {
            AddFields();
        }

        /// <summary>
        /// Registers the 33 fields in the same sequence as they are declared. A new field needs a
        /// declaration above, a call here and a reset in Append. A field left out here is never
        /// handed to the base record.
        /// </summary>
        private void AddFields()
        {
            AddField(_valorReceitasServicos);
            AddField(_valorEmprestimoBancario);
            AddField(_valorAumentoCapitalDinheiro);
            AddField(_valorReceitasFinanceiras);
            AddField(_valorOutrosIngressosRecursos);
            AddField(_valorTotalIngressosRecursos);
            AddField(_valorProLabore);
            AddField(_valorComissaoSalarioOrdenado);
            AddField(_valorEncargosSociais);
            AddField(_valorHonorariosContabeis);
            AddField(_valorCombustiveisLubrificantes);
            AddField(_valorTributosFederais);
            AddField(_valorTributosEstaduais);
            AddField(_valorTributosMunicipais);
            AddField(_valorAguaTelefone);
            AddField(_valorEnergiaEletrica);
            AddField(_valorAluguelCondominio);
            AddField(_valorServicosProfissionais);
            AddField(_valorSeguros);
            AddField(_valorPagamentosEmprestimos);
            AddField(_valorDespesasBancarias);
            AddField(_valorOutrasDespesasPagamentos);
            AddField(_valorSaidasRecursos);
            AddField(_saldoCaixaInicial);
            AddField(_saldoCaixaFinal);
            AddField(_saldoBancoInicial);
            AddField(_saldoBancoFinal);
            AddField(_fornecedoresPagarInicial);
            AddField(_fornecedoresPagarFinal);
            AddField(_duplicatasReceberInicial);
            AddField(_duplicatasReceberFinal);
            // The two date fields are registered last, after all 31 numeric fields.
            AddField(_dataInicialPeriodoReferencia);
            AddField(_dataFinalPeriodoReferencia);

        }

        /// <summary>
        /// Writes exactly one line per call. The params argument is required by the override but is
        /// not used here.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Every field is reset to null before writing, so no value from a previous call on
            // this instance can reach the output. This list mirrors AddFields and must grow with
            // it.
            _valorReceitasServicos.Value = null;
            _valorEmprestimoBancario.Value = null;
            _valorAumentoCapitalDinheiro.Value = null;
            _valorReceitasFinanceiras.Value = null;
            _valorOutrosIngressosRecursos.Value = null;
            _valorTotalIngressosRecursos.Value = null;
            _valorProLabore.Value = null;
            _valorComissaoSalarioOrdenado.Value = null;
            _valorEncargosSociais.Value = null;
            _valorHonorariosContabeis.Value = null;
            _valorCombustiveisLubrificantes.Value = null;
            _valorTributosFederais.Value = null;
            _valorTributosEstaduais.Value = null;
            _valorTributosMunicipais.Value = null;
            _valorAguaTelefone.Value = null;
            _valorEnergiaEletrica.Value = null;
            _valorAluguelCondominio.Value = null;
            _valorServicosProfissionais.Value = null;
            _valorSeguros.Value = null;
            _valorPagamentosEmprestimos.Value = null;
            _valorDespesasBancarias.Value = null;
            _valorOutrasDespesasPagamentos.Value = null;
            _valorSaidasRecursos.Value = null;
            _saldoCaixaInicial.Value = null;
            _saldoCaixaFinal.Value = null;
            _saldoBancoInicial.Value = null;
            _saldoBancoFinal.Value = null;
            _fornecedoresPagarInicial.Value = null;
            _fornecedoresPagarFinal.Value = null;
            _duplicatasReceberInicial.Value = null;
            _duplicatasReceberFinal.Value = null;
            _dataInicialPeriodoReferencia.Value = null;
            _dataFinalPeriodoReferencia.Value = null;
            // AppendLine builds the line from the values just cleared, so the written line carries
            // null in all 33 fields.
            AppendLine(stringBuilder);
        }

    }
}
