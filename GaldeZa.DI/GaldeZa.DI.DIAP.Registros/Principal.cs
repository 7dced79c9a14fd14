/*
 * Builds the DIAPPR record. It holds one field object per column, registers all of them with the
 * base RegistroDiap in a fixed sequence, and fills them from an IStoreDiap when the record is
 * written. The constructor only stores its arguments, registers the fields and registers the child
 * movement records. Append first loads the identification, period and flag columns through
 * SetCamposFixos. It then copies the ICMS totals from ResumoApuracaoIcms and hands one
 * materialized movement list to every child through the callback given to AppendLine. The store is
 * read only inside Append, so it may still be filled after construction but must be complete
 * before Append runs.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using System.Linq;

namespace GaldeZa.DI.DIAP.Registros
{
    /// <summary>
    /// Main record of the DIAP output. Each column is a readonly field object, and the values are
    /// written into those objects just before the line is emitted. The same instance can be
    /// appended again, and each call overwrites every value it assigns.
    /// </summary>
    public class Principal : RegistroDiap
    {
        /// <summary>
        /// Source of every value assigned in SetCamposFixos and Append. It is only read, never
        /// written, and the constructor never touches it, so a null store fails only when Append
        /// runs.
        /// </summary>
        private readonly IStoreDiap _storeDiap;
        /// <summary>
        /// The same list reference the caller passed in, used in Append to reach the children.
        /// Items added to or removed from the caller's list after construction change which
        /// children Append calls. They do not change what was registered through AddRecords,
        /// because that received a copy.
        /// </summary>
        private readonly List<IRegistroMovimentoDiap> _registroMovimentoDiaps;

        #region Fields

        /// <summary>
        /// Identification column filled from Estabelecimento.IE. Like every other column here, it
        /// is created once per instance together with its label text, and only its Value changes
        /// between writes.
        /// </summary>
        private readonly AlphaGiaSp _ie = new AlphaGiaSp("IE", 11);
        /// <summary>
        /// Filled directly from the DiapMotivoEnum property of the store. How an enum value becomes
        /// the numeric text is decided inside NumericoGiaSp, not here.
        /// </summary>
        private readonly NumericoGiaSp _motivo = new NumericoGiaSp("Motivo", 2);
        /// <summary>
        /// The general and partial sequence columns below are both set to the constant 1 on every
        /// write. This record therefore always reports itself as sequence 1 of the general count
        /// and 1 of the partial count.
        /// </summary>
        private readonly NumericoGiaSp _seqGeral = new NumericoGiaSp("Sequencia Geral", 5);
        private readonly NumericoGiaSp _seqParcial = new NumericoGiaSp("Sequencia Parcial", 3);
        /// <summary>
        /// The type and periodicity columns, like the motive column, take enum-typed properties of
        /// the store as their values.
        /// </summary>
        private readonly NumericoGiaSp _tipoDiap = new NumericoGiaSp("Tipo", 2);
        private readonly NumericoGiaSp _periodiciade = new NumericoGiaSp("Periodicidade", 2);
        /// <summary>
        /// Date columns built from NumericoDataGiaSp take a DateTime directly. Here they receive
        /// DataInicio and DataFinal, which bound the reported period.
        /// </summary>
        private readonly NumericoDataGiaSp _periodoInicial = new NumericoDataGiaSp("Periodo Inicial");
        private readonly NumericoDataGiaSp _periodoFinal = new NumericoDataGiaSp("Periodo Final");
        /// <summary>
        /// Both municipality columns are numeric and declared with 6. The origin column reads
        /// DiapOrigemDestinoEnum and the destination column reads DiapDestinoEnum, so swapping the
        /// two properties in SetCamposFixos would swap the columns in the output.
        /// </summary>
        private readonly NumericoGiaSp _municipioOrigem = new NumericoGiaSp("municipio Origem", 6);
        private readonly NumericoGiaSp _municipioDestino = new NumericoGiaSp("municipio destino", 6);
        /// <summary>
        /// Employee counts at the start and end of the period. The start count comes from
        /// FuncionariosInicio.
        /// </summary>
        private readonly NumericoGiaSp _qtdeFuncIni = new NumericoGiaSp("N° de Funcionários Inicial", 4);
        /// <summary>
        /// Receives FuncionariosFim in SetCamposFixos; the label string passed here does not affect
        /// which value is assigned.
        /// </summary>
        private readonly NumericoGiaSp _qtdeFuncFim = new NumericoGiaSp("N° de Funcionários Inicial", 4);
        /// <summary>
        /// Cash balances use the same constructor shape as all the monetary columns below: label,
        /// 15, true, true, 2. Keep that shape when adding a new amount column so it is built the
        /// same way as its neighbours.
        /// </summary>
        private readonly NumericoGiaSp _valorCaixaInicial = new NumericoGiaSp("Valor Caixa Inicial", 15, true, true, 2);
        private readonly NumericoGiaSp _valorCaixaFim = new NumericoGiaSp("Valor Caixa Fim", 15, true, true, 2);
        /// <summary>
        /// The three flags declared with 1 each receive a single letter: "S" when the matching
        /// store boolean is true and "N" when it is false.
        /// </summary>
        private readonly AlphaGiaSp _movimentacaoEntradaSaida = new AlphaGiaSp("Houve Movimentação de Entrada/Saída", 1);
        private readonly AlphaGiaSp _reducaoBaseCalculo = new AlphaGiaSp("Houve Redução de Base de Cálculo", 1);
        private readonly AlphaGiaSp _operInterestadual = new AlphaGiaSp("Houve Operações Interestaduais", 1);
        /// <summary>
        /// Opening inventory block. Each inventory category is split into columns for normal
        /// taxation, exempt and other, in that sequence. The consumption goods, fixed assets and
        /// third-party stock categories have only the "other" column.
        /// </summary>
        private readonly NumericoGiaSp _estoqueIniMateriaPrimaOutrosInsumosTributacaoNormal = new NumericoGiaSp("Estoque Inicial", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniMateriaPrimaOutrosInsumosIsentas = new NumericoGiaSp("Estoque Inicial Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniMateriaPrimaOutrosInsumosOutros = new NumericoGiaSp("Estoque Inicial Outros", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniMercadoriaRevendaTributacaoNormal = new NumericoGiaSp("Estoque inicial Revenda", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniMercadoriaRevendaIsentas = new NumericoGiaSp("Estoque Inicial Revenda Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniMercadoriaRevendaOutras = new NumericoGiaSp("Estoque inicial Revenda Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniProdFabPropriaAcabadosNormal = new NumericoGiaSp("Valor do Estoque Inicial de Produtos de Fabricação Própria (Acabados) para a coluna Tributação Normal", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniProdFabPropriaAcabadosIsentas = new NumericoGiaSp("Valor do Estoque Inicial de Produtos de Fabricação Própria (Acabados) para a coluna Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniProdFabPropriaAcabadosOutras = new NumericoGiaSp("Valor do Estoque Inicial de Produtos de Fabricação Própria (Acabados) para a coluna de Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniProdFabPropriaElaboracaoNormal = new NumericoGiaSp("Valor do Estoque Inicial de Produtos de Fabricação Própria (em elaboração) para a coluna Tributação Normal", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniProdFabPropriaElaboracaoIsentas = new NumericoGiaSp("Valor do Estoque Inicial de Produtos de Fabricação Própria (em elaboração) para a coluna Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniProdFabPropriaElaboracaoOutras = new NumericoGiaSp("Valor do Estoque Inicial de Produtos de Fabricação Própria (em elaboração) para a coluna de Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniMateriaisUsoConsumoOutras = new NumericoGiaSp("Valor do Estoque Inicial de Materiais de Uso e Consumo para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniBensAtivoImobilizadoOutras = new NumericoGiaSp("Valor do Estoque Inicial de Bens do ativo imobilizado para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueIniEstoqueTerceirosOutras = new NumericoGiaSp("Valor do Estoque Inicial de Estoque de Terceiros para a coluna Outras", 15, true, true, 2);
        /// <summary>
        /// Closing inventory block, mirroring the opening block category by category and column by
        /// column. The two blocks are registered back to back in AddFields.
        /// </summary>
        private readonly NumericoGiaSp _estoqueFinalMateriaPrimaOutrosInsumosNormal = new NumericoGiaSp("Valor do Estoque Final de Matéria Prima e Outros Insumos para a coluna Tributação Normal", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalMateriaPrimaOutrosInsumosIsentas = new NumericoGiaSp("Valor do Estoque Final de Matéria Prima e Outros Insumos para a coluna Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalMateriaPrimaOutrosInsumosOutras = new NumericoGiaSp("Valor do Estoque Final de Matéria Prima e Outros Insumos para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalMercadoriaRevendaNormal = new NumericoGiaSp("Valor do Estoque Final de Mercadoria para Revenda para a coluna Tributação Normal", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalMercadoriaRevendaIsentas = new NumericoGiaSp("Valor do Estoque Final de Mercadoria para Revenda para a coluna Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalMercadoriaRevendaOutras = new NumericoGiaSp("Valor do Estoque Final de Mercadoria para Revenda para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalProdFabPropriaAcabadosNormal = new NumericoGiaSp("Valor do Estoque Final de Produtos de Fabricação Própria (Acabados) para a coluna Tributação Normal", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalProdFabPropriaAcabadosIsentas = new NumericoGiaSp("Valor do Estoque Final de Produtos de Fabricação Própria (Acabados) para a coluna Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalProdFabPropriaAcabadosOutras = new NumericoGiaSp("Valor do Estoque Final de Produtos de Fabricação Própria (Acabados) para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalProdFabPropriaElaboracaoNormal = new NumericoGiaSp("Valor do Estoque Final de Produtos de Fabricação Própria (em elaboração) para a coluna Tributação Normal", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalProdFaPropriaElaboracaoIsentas = new NumericoGiaSp("Valor do Estoque Final de Produtos de Fabricação Própria (em elaboração) para a coluna Isentas", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalProdFabPropriaElaboracaoOutras = new NumericoGiaSp("Valor do Estoque Final de Produtos de Fabricação Própria (em elaboração) para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalMateriaisUsoConsumoOutras = new NumericoGiaSp("Valor do Estoque Final de Materiais de Uso e Consumo para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _estoqueFinalBensAtivoImobilizadoOutras = new NumericoGiaSp("Valor do Estoque Final de Bens do ativo imobilizado para a coluna Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _valorEstoqueFinalEstoqueTerceirosOutras = new NumericoGiaSp("Valor do Estoque Final de Estoque de Terceiros para a coluna Outras", 15, true, true, 2);
        /// <summary>
        /// The seven ICMS columns from here down to the previous-period credit balance are the ones
        /// Append copies from ResumoApuracaoIcms, together with the two final-balance columns
        /// further down.
        /// </summary>
        private readonly NumericoGiaSp _valorDebitosSaidas = new NumericoGiaSp("Valor dos Débitos pelas Saídas", 15, true, true, 2);
        private readonly NumericoGiaSp _valorOutrosDebitos = new NumericoGiaSp("Valor de Outros Débitos", 15, true, true, 2);
        private readonly NumericoGiaSp _valorEstornoCreditos = new NumericoGiaSp("Valor de Estorno de Créditos", 15, true, true, 2);
        private readonly NumericoGiaSp _valorCreditoEntradas = new NumericoGiaSp("Valor de Crédito pelas Entradas", 15, true, true, 2);
        private readonly NumericoGiaSp _valorOutrosCreditos = new NumericoGiaSp("Valor de Outros Créditos", 15, true, true, 2);
        private readonly NumericoGiaSp _valorEstornoDebitos = new NumericoGiaSp("Valor de Estorno de Débitos", 15, true, true, 2);
        private readonly NumericoGiaSp _valorSaldoCredorPeriodoAnterior = new NumericoGiaSp("Valor do Saldo Credor do Período Anterior", 15, true, true, 2);
        /// <summary>
        /// Breakdown columns for tax paid or due, grouped by situation: on time, late, overdue and
        /// unpaid, and fiscal benefit. Each situation has the Normal/Estimativa/Simples, Importação
        /// and Diferencial de Alíquota Imobilizado columns in that order.
        /// </summary>
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoNormalEstimativaSimples = new NumericoGiaSp("Valor do Detalhamento Recolhido ou a recolher no prazo legal para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoImportacao = new NumericoGiaSp("Valor do Detalhamento Recolhido ou a recolher no prazo legal para a coluna Importação", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoDifAliqImobilizado = new NumericoGiaSp("Valor do Detalhamento Recolhido ou a recolher no prazo legal para a coluna Diferencial de Aliquota Imobilizado", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoForaPrazoNormalEstimativaSimples = new NumericoGiaSp("Valor do Detalhamento Recolhido fora do prazo para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoForaPrazoImportacao = new NumericoGiaSp("Valor do Detalhamento Recolhido fora do prazo para a coluna Importação", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoForaPrazoDifAliqImobilizado = new NumericoGiaSp("Valor do Detalhamento Recolhido fora do prazo para a coluna Diferencial de Aliquota Imobilizado", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoVencidoNaoRecolhidoNormalEstimativaSimples = new NumericoGiaSp("Valor do Detalhamento Vencido e não recolhido para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoVencidoNaoRecolhidoImportacao = new NumericoGiaSp("Valor do Detalhamento Vencido e não recolhido para a coluna Importação", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoVencidoNaoRecolhidoDifAliqImobilizado = new NumericoGiaSp("Valor do Detalhamento Vencido e não recolhido para a coluna Diferencial de Aliquota Imobilizado", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoBeneficioFiscalNormalEstimativaSimples = new NumericoGiaSp("Valor do Detalhamento Benefício Fiscal para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoBeneficioFiscalImportacao = new NumericoGiaSp("Valor do Detalhamento Benefício Fiscal para a coluna Importação", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoBeneficioFiscalDifAliqImobilizado = new NumericoGiaSp("Valor do Detalhamento Benefício Fiscal para a coluna Diferencial de Aliquota Imobilizado", 15, true, true, 2);
        /// <summary>
        /// The estimated-payments column and the three total-to-pay columns all belong to the
        /// Normal/Estimativa/Simples column group.
        /// </summary>
        private readonly NumericoGiaSp _valorDetalhamentoEstimativasPagasPeriodoNormalEstimativaSimples = new NumericoGiaSp("Valor do Detalhamento Estimativas pagas no Período para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoImpostoTotaRecolherEstimativa = new NumericoGiaSp("Valor do Detalhamento Imposto total a recolher/Estimativa para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        /// <summary>
        /// Placeholder column declared with only a label and 15, unlike the monetary columns around
        /// it. It keeps its slot between the estimate total and the normal total both here and in
        /// AddFields.
        /// </summary>
        private readonly NumericoGiaSp _campoVago = new NumericoGiaSp("Campo Vago", 15);
        private readonly NumericoGiaSp _valorDetalhamentoImpostoTotalRecolherNormal = new NumericoGiaSp("Valor do Detalhamento Imposto total a recolher/Normal para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoImpostoTotalRecolherSimples = new NumericoGiaSp("Valor do Detalhamento Imposto total a recolher/Simples para a coluna Normal/Estimativa/Simples", 15, true, true, 2);
        /// <summary>
        /// Breakdown columns for the material-for-consumption differential rate and for ICMS
        /// substitution. Each comes as a pair, in the situation order on time, late, then overdue
        /// and unpaid.
        /// </summary>
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoRecolherPrazoLegalDifAliqMaterialConsumo = new NumericoGiaSp("Valor do Detalhamento Recolhido ou a recolher no prazo legal para a coluna ICMS Diferencial de Aliquota Material de Consumo", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoRecolherPrazoLegalSt = new NumericoGiaSp("Valor do Detalhamento Recolhido ou a recolher no prazo legal para a coluna ICMS Substituição Tributária", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoForaPrazoDifAliqMaterialConsumo = new NumericoGiaSp("Valor do Detalhamento Recolhido fora do prazo para a coluna ICMS Diferencial de Aliquota Material de Consumo", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoRecolhidoForaPrazoSt = new NumericoGiaSp("Valor do Detalhamento Recolhido fora do prazo para a coluna ICMS Substituição Tributária", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoVencidoNaoRecolhidoDifAliqMaterialConsumo = new NumericoGiaSp("Valor do Detalhamento Vencido e não recolhido para a coluna de ICMS Diferencial de Aliquota Material de Consumo", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDetalhamentoVencidoNaoRecolhidoSt = new NumericoGiaSp("Valor do Detalhamento Vencido e não recolhido para a coluna de ICMS Substituição Tributária", 15, true, true, 2);
        /// <summary>
        /// GIA-ST block for the "Substituição do Estado" column. It holds product, IPI, ancillary
        /// expenses, own ICMS base and value, ST base and retained ST. These are followed by
        /// returns, refunds, the previous and next period credits and the total to pay, which only
        /// this column has.
        /// </summary>
        private readonly NumericoGiaSp _giaStProdutoSubsEstado = new NumericoGiaSp("GIA-ST Valor do Produto da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIpiSubstituicaoEstado = new NumericoGiaSp("GIA-ST Valor IPI da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStDespesasAcessoriasSubsEstado = new NumericoGiaSp("GIA-ST Valor Despesas Acessórias da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStBaseCalculoIcmsProprioSubsEstado = new NumericoGiaSp("GIA-ST Valor da Base de Cálculo do ICMS próprio da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsProprioSubsEstado = new NumericoGiaSp("GIA-ST Valor do ICMS próprio da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStBaseCalculoIcmsStSubsEstado = new NumericoGiaSp("GIA-ST Valor da Base de Cálculo do ICMS - Substituição Tributária da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsRetidoStSubsEstado = new NumericoGiaSp("GIA-ST Valor do ICMS retido por Substituição Tributária da coluna Substituiçao do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsDevolucoesMercadoriasSubsEstado = new NumericoGiaSp("GIA-ST Valor ICMS Devoluções de Mercadorias da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsRessarcimentoApropriadoSubsEstado = new NumericoGiaSp("GIA-ST Valor ICMS Ressarcimentos apropriados da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStCreditoPeriodoAnteriorSubsEstado = new NumericoGiaSp("GIA-ST Valor Crédito do período anterior da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStCreditoPeriodoSeguinteSubsEstado = new NumericoGiaSp("GIA-ST Valor Crédito para o período seguinte da coluna Substituição do Estado", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStTotalIcmsStRecolherSubsEstado = new NumericoGiaSp("GIA-ST Valor Total ICMS - Substituição Tributária a recolher da coluna Substituição do Estado", 15, true, true, 2);
        /// <summary>
        /// GIA-ST "Retido na Entrada" and "Retido na Fonte" columns. Each carries only the seven
        /// items from product through retained ST, in the same order as the "Substituição do
        /// Estado" block.
        /// </summary>
        private readonly NumericoGiaSp _giaStValorProdutosRetidoEntrada = new NumericoGiaSp("GIA-ST Valor dos Produtos da coluna Retido na Entrada", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStValorIpiRetidoEntrada = new NumericoGiaSp("GIA-ST Valor IPI da coluna Retido na Entrada", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStDespesasAcessoriasRetidoEntrada = new NumericoGiaSp("GIA-ST Valor Despesas Acessórias da coluna Retido na Entrada", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStBaseCalculoIcmsProprioRetidoEntrada = new NumericoGiaSp("GIA-ST Valor da Base de Cálculo do ICMS próprio da coluna Retido na Entrada", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsProprioRetidoEntrada = new NumericoGiaSp("GIA-ST Valor do ICMS próprio da coluna Retido na Entrada", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStBaseCalculoIcmsStRetidoEntrada = new NumericoGiaSp("GIA-ST Valor da Base de Cálculo do ICMS - Substituição Tributária da coluna Retido na Entrada", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsRetidoStRetidoEntrada = new NumericoGiaSp("GIA-ST Valor do ICMS retido por Substituição Tributária da coluna Retido na Entrada", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStValorProdutoRetidoFonte = new NumericoGiaSp("GIA-ST Valor do Produto da coluna Retido na Fonte", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIpiRetidoFonte = new NumericoGiaSp("GIA-ST Valor IPI da coluna Retido na Fonte", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStDespesasAcessoriasRetidoFonte = new NumericoGiaSp("GIA-ST Valor Despesas Acessórias da coluna Retido na Fonte", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStBaseCalculoIcmsProprioRetidoFonte = new NumericoGiaSp("GIA-ST Valor da Base de Cálculo do ICMS próprio da coluna Retido na Fonte", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsProprioRetidoFonte = new NumericoGiaSp("GIA-ST Valor do ICMS próprio da coluna Retido na Fonte", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStBaseCalculoIcmsStRetidoFonte = new NumericoGiaSp("GIA-ST Valor da Base de Cálculo do ICMS - Substituição Tributária da coluna Retido na Fonte", 15, true, true, 2);
        private readonly NumericoGiaSp _giaStIcmsRetidoStRetidoFonte = new NumericoGiaSp("GIA-ST Valor do ICMS retido por Substituição Tributária da coluna Retido na Fonte", 15, true, true, 2);
        /// <summary>
        /// The final-period balances are filled in Append. The credit balance comes from
        /// ValorSaldoCredorTransp and the debit balance from ValorImpostoRecolher.
        /// </summary>
        private readonly NumericoGiaSp _saldoCredorApuradoFinalPeriodo = new NumericoGiaSp("Valor do Saldo Credor Apurado no final do Período", 15, true, true, 2);
        private readonly NumericoGiaSp _saldoDevedorApuradoFinalPeriodo = new NumericoGiaSp("Valor do Saldo Devedor Apurado no final do Período", 15, true, true, 2);
        private readonly NumericoGiaSp _baseCalculoIcmsSimples = new NumericoGiaSp("Valor da Base de Cálculo do ICMS Simples", 15, true, true, 2);
        private readonly NumericoGiaSp _icmsSimplesRecolher = new NumericoGiaSp("Valor do ICMS Simples a Recolher", 15, true, true, 2);
        /// <summary>
        /// Import block: an FOB group ending in the ICMS base and the ICMS value, then a CIF group.
        /// The CIF group also carries an added-value margin and ends with the anticipated ICMS and
        /// the anticipated ICMS to pay.
        /// </summary>
        private readonly NumericoGiaSp _valorImportacaoFob = new NumericoGiaSp("Valor da Importação FOB", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaFreteFob = new NumericoGiaSp("Valor da Despesa com Frete FOB", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaSeguroFob = new NumericoGiaSp("Valor da Despesa com Seguro FOB", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaImpostosFederaisFob = new NumericoGiaSp("Valor da Despesa com Impostos Federais FOB", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaAduaneiraFob = new NumericoGiaSp("Valor da Despesa Aduaneira FOB", 15, true, true, 2);
        private readonly NumericoGiaSp _valorOutrasDespesasFob = new NumericoGiaSp("Valor da Outras Despesas FOB", 15, true, true, 2);
        private readonly NumericoGiaSp _baseCalculoIcmsImportacaoFob = new NumericoGiaSp("Valor da Base de Cálculo do ICMS Importação FOB", 15, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsImportacao = new NumericoGiaSp("Valor do ICMS Importação", 15, true, true, 2);
        private readonly NumericoGiaSp _valorImportacaoCif = new NumericoGiaSp("Valor da Importação CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaFreteCif = new NumericoGiaSp("Valor da Despesa com Frete CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaSeguroCif = new NumericoGiaSp("Valor da Despesa com Seguro CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaImpostosFederaisCif = new NumericoGiaSp("Valor da Despesa com Impostos Federais CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _valorDespesaAduaneiraCif = new NumericoGiaSp("Valor da Despesa Aduaneira CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _valorOutrasDespesasCif = new NumericoGiaSp("Valor da Outras Despesas CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _margemValorAgregadoCif = new NumericoGiaSp("Margem do Valor Agregado CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _baseCalculoIcmsImportacaoCif = new NumericoGiaSp("Valor da Base de Cálculo do ICMS Importação CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _icmsAntecipacaoImportacaoCif = new NumericoGiaSp("Valor ICMS Antecipação de Importação CIF", 15, true, true, 2);
        private readonly NumericoGiaSp _icmsAntecipacaoImportacaoRecolherCif = new NumericoGiaSp("Valor do ICMS Antecipação de Importação a Recolher CIF", 15, true, true, 2);
        /// <summary>
        /// Generation date and time are both taken from the local clock inside SetCamposFixos. Two
        /// writes of the same data can therefore differ only in these columns.
        /// </summary>
        private readonly NumericoDataGiaSp _dataGercaoArquivo = new NumericoDataGiaSp("Data da geração do arquivo");
        private readonly NumericoHoraDiap _horaGeracaoArquivo = new NumericoHoraDiap("Hora da geração do arquivo");
        /// <summary>
        /// Single-letter column that SetCamposFixos always sets to the constant "I", whatever is in
        /// the store.
        /// </summary>
        private readonly AlphaGiaSp _formaCadastro = new AlphaGiaSp("Forma de Cadastro", 1);
        private readonly AlphaGiaSp _houveMovimentacaoEstoque = new AlphaGiaSp("Houve Movimentação de Estoque", 1);
        /// <summary>
        /// Free-text justification columns declared with 1000, one each for other debits, credit
        /// reversals and debit reversals. They sit at the very end of the registration sequence.
        /// </summary>
        private readonly AlphaGiaSp _justificativaOutrosDebitos = new AlphaGiaSp("Justificativa de Outros débitos", 1000);
        private readonly AlphaGiaSp _justificativaEstornoCreditos = new AlphaGiaSp("Justificativa de Estorno de Créditos", 1000);
        private readonly AlphaGiaSp _justificativaEstornoDebitos = new AlphaGiaSp("Justificativa de Estorno de Débitos", 1000);

        #endregion

        /// <summary>
        /// Passes "DIAPPR" to the base as this record's identifier. The fields are registered
        /// before the children: AddFields runs first, then AddRecords. A null list throws
        /// ArgumentNullException from Cast, after the two assignments above it have already run.
        /// </summary>
        public Principal(IStoreDiap storeDiap, List<IRegistroMovimentoDiap> registroMovimentoDiaps) : base("DIAPPR")
        {
            // Only references are stored here; nothing in the store is read until Append, so
            // construction works on an empty store.
            _storeDiap = storeDiap;
            _registroMovimentoDiaps = registroMovimentoDiaps;
            // Must run exactly once per instance. Calling it again would register every field
            // object a second time.
            AddFields();
            // Cast checks each element as ToList enumerates, so any item that is not an
            // IRegistroDiap throws InvalidCastException during construction. ToList creates a new
            // list, which means later edits to the caller's list do not reach AddRecords.
            AddRecords(registroMovimentoDiaps.Cast<IRegistroDiap>().ToList());
        }

        /// <summary>
        /// Registers every column object with the base record, one AddField call each, in the same
        /// sequence the fields are declared above. When adding a column, declare it and register it
        /// at the same position so the two lists stay aligned.
        /// </summary>
        private void AddFields()
        {
            // Identification, period and header columns come first, ending with the three S/N
            // flags on the next lines.
            AddField(_ie);
            AddField(_motivo);
            AddField(_seqGeral);
            AddField(_seqParcial);
            AddField(_tipoDiap);
            AddField(_periodiciade);
            AddField(_periodoInicial);
            AddField(_periodoFinal);
            AddField(_municipioOrigem);
            AddField(_municipioDestino);
            AddField(_qtdeFuncIni);
            AddField(_qtdeFuncFim);
            AddField(_valorCaixaInicial);
            AddField(_valorCaixaFim);
            AddField(_movimentacaoEntradaSaida);
            AddField(_reducaoBaseCalculo);
            AddField(_operInterestadual);
            // Opening inventory columns, then closing inventory from the next group on, matching
            // the declaration blocks.
            AddField(_estoqueIniMateriaPrimaOutrosInsumosTributacaoNormal);
            AddField(_estoqueIniMateriaPrimaOutrosInsumosIsentas);
            AddField(_estoqueIniMateriaPrimaOutrosInsumosOutros);
            AddField(_estoqueIniMercadoriaRevendaTributacaoNormal);
            AddField(_estoqueIniMercadoriaRevendaIsentas);
            AddField(_estoqueIniMercadoriaRevendaOutras);
            AddField(_estoqueIniProdFabPropriaAcabadosNormal);
            AddField(_estoqueIniProdFabPropriaAcabadosIsentas);
            AddField(_estoqueIniProdFabPropriaAcabadosOutras);
            AddField(_estoqueIniProdFabPropriaElaboracaoNormal);
            AddField(_estoqueIniProdFabPropriaElaboracaoIsentas);
            AddField(_estoqueIniProdFabPropriaElaboracaoOutras);
            AddField(_estoqueIniMateriaisUsoConsumoOutras);
            AddField(_estoqueIniBensAtivoImobilizadoOutras);
            AddField(_estoqueIniEstoqueTerceirosOutras);
            AddField(_estoqueFinalMateriaPrimaOutrosInsumosNormal);
            AddField(_estoqueFinalMateriaPrimaOutrosInsumosIsentas);
            AddField(_estoqueFinalMateriaPrimaOutrosInsumosOutras);
            AddField(_estoqueFinalMercadoriaRevendaNormal);
            AddField(_estoqueFinalMercadoriaRevendaIsentas);
            AddField(_estoqueFinalMercadoriaRevendaOutras);
            AddField(_estoqueFinalProdFabPropriaAcabadosNormal);
            AddField(_estoqueFinalProdFabPropriaAcabadosIsentas);
            AddField(_estoqueFinalProdFabPropriaAcabadosOutras);
            AddField(_estoqueFinalProdFabPropriaElaboracaoNormal);
            AddField(_estoqueFinalProdFaPropriaElaboracaoIsentas);
            AddField(_estoqueFinalProdFabPropriaElaboracaoOutras);
            AddField(_estoqueFinalMateriaisUsoConsumoOutras);
            AddField(_estoqueFinalBensAtivoImobilizadoOutras);
            AddField(_valorEstoqueFinalEstoqueTerceirosOutras);
            // ICMS debit and credit columns, then the breakdown columns in the situation-by-column
            // order used in the declarations.
            AddField(_valorDebitosSaidas);
            AddField(_valorOutrosDebitos);
            AddField(_valorEstornoCreditos);
            AddField(_valorCreditoEntradas);
            AddField(_valorOutrosCreditos);
            AddField(_valorEstornoDebitos);
            AddField(_valorSaldoCredorPeriodoAnterior);
            AddField(_valorDetalhamentoRecolhidoNormalEstimativaSimples);
            AddField(_valorDetalhamentoRecolhidoImportacao);
            AddField(_valorDetalhamentoRecolhidoDifAliqImobilizado);
            AddField(_valorDetalhamentoRecolhidoForaPrazoNormalEstimativaSimples);
            AddField(_valorDetalhamentoRecolhidoForaPrazoImportacao);
            AddField(_valorDetalhamentoRecolhidoForaPrazoDifAliqImobilizado);
            AddField(_valorDetalhamentoVencidoNaoRecolhidoNormalEstimativaSimples);
            AddField(_valorDetalhamentoVencidoNaoRecolhidoImportacao);
            AddField(_valorDetalhamentoVencidoNaoRecolhidoDifAliqImobilizado);
            AddField(_valorDetalhamentoBeneficioFiscalNormalEstimativaSimples);
            AddField(_valorDetalhamentoBeneficioFiscalImportacao);
            AddField(_valorDetalhamentoBeneficioFiscalDifAliqImobilizado);
            AddField(_valorDetalhamentoEstimativasPagasPeriodoNormalEstimativaSimples);
            AddField(_valorDetalhamentoImpostoTotaRecolherEstimativa);
            // The placeholder column keeps its place between the two total-to-pay columns so that
            // the columns after it keep their relative sequence.
            AddField(_campoVago);
            AddField(_valorDetalhamentoImpostoTotalRecolherNormal);
            AddField(_valorDetalhamentoImpostoTotalRecolherSimples);
            AddField(_valorDetalhamentoRecolhidoRecolherPrazoLegalDifAliqMaterialConsumo);
            AddField(_valorDetalhamentoRecolhidoRecolherPrazoLegalSt);
            AddField(_valorDetalhamentoRecolhidoForaPrazoDifAliqMaterialConsumo);
            AddField(_valorDetalhamentoRecolhidoForaPrazoSt);
            AddField(_valorDetalhamentoVencidoNaoRecolhidoDifAliqMaterialConsumo);
            AddField(_valorDetalhamentoVencidoNaoRecolhidoSt);
            // GIA-ST columns for the three ST column groups, then the final balances, Simples
            // values and the FOB and CIF import groups.
            AddField(_giaStProdutoSubsEstado);
            AddField(_giaStIpiSubstituicaoEstado);
            AddField(_giaStDespesasAcessoriasSubsEstado);
            AddField(_giaStBaseCalculoIcmsProprioSubsEstado);
            AddField(_giaStIcmsProprioSubsEstado);
            AddField(_giaStBaseCalculoIcmsStSubsEstado);
            AddField(_giaStIcmsRetidoStSubsEstado);
            AddField(_giaStIcmsDevolucoesMercadoriasSubsEstado);
            AddField(_giaStIcmsRessarcimentoApropriadoSubsEstado);
            AddField(_giaStCreditoPeriodoAnteriorSubsEstado);
            AddField(_giaStCreditoPeriodoSeguinteSubsEstado);
            AddField(_giaStTotalIcmsStRecolherSubsEstado);
            AddField(_giaStValorProdutosRetidoEntrada);
            AddField(_giaStValorIpiRetidoEntrada);
            AddField(_giaStDespesasAcessoriasRetidoEntrada);
            AddField(_giaStBaseCalculoIcmsProprioRetidoEntrada);
            AddField(_giaStIcmsProprioRetidoEntrada);
            AddField(_giaStBaseCalculoIcmsStRetidoEntrada);
            AddField(_giaStIcmsRetidoStRetidoEntrada);
            AddField(_giaStValorProdutoRetidoFonte);
            AddField(_giaStIpiRetidoFonte);
            AddField(_giaStDespesasAcessoriasRetidoFonte);
            AddField(_giaStBaseCalculoIcmsProprioRetidoFonte);
            AddField(_giaStIcmsProprioRetidoFonte);
            AddField(_giaStBaseCalculoIcmsStRetidoFonte);
            AddField(_giaStIcmsRetidoStRetidoFonte);
            AddField(_saldoCredorApuradoFinalPeriodo);
            AddField(_saldoDevedorApuradoFinalPeriodo);
            AddField(_baseCalculoIcmsSimples);
            AddField(_icmsSimplesRecolher);
            AddField(_valorImportacaoFob);
            AddField(_valorDespesaFreteFob);
            AddField(_valorDespesaSeguroFob);
            AddField(_valorDespesaImpostosFederaisFob);
            AddField(_valorDespesaAduaneiraFob);
            AddField(_valorOutrasDespesasFob);
            AddField(_baseCalculoIcmsImportacaoFob);
            AddField(_valorIcmsImportacao);
            AddField(_valorImportacaoCif);
            AddField(_valorDespesaFreteCif);
            AddField(_valorDespesaSeguroCif);
            AddField(_valorDespesaImpostosFederaisCif);
            AddField(_valorDespesaAduaneiraCif);
            AddField(_valorOutrasDespesasCif);
            AddField(_margemValorAgregadoCif);
            AddField(_baseCalculoIcmsImportacaoCif);
            AddField(_icmsAntecipacaoImportacaoCif);
            AddField(_icmsAntecipacaoImportacaoRecolherCif);
            // Trailer columns: generation date and time, the constant registration form, the
            // stock-movement flag and the three justification texts.
            AddField(_dataGercaoArquivo);
            AddField(_horaGeracaoArquivo);
            AddField(_formaCadastro);
            AddField(_houveMovimentacaoEstoque);
            AddField(_justificativaOutrosDebitos);
            AddField(_justificativaEstornoCreditos);
            AddField(_justificativaEstornoDebitos);
        }


        /// <summary>
        /// Writes this record and its children. Values are assigned in this order: fixed columns,
        /// then ICMS totals, then the movement list. All of them are assigned before AppendLine is
        /// called, so the callback and the line both see fully populated values. The store and its
        /// ResumoApuracaoIcms must be non-null here, or the first access throws.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Runs before the totals so that every header and flag column holds current store data
            // on each call, not the values from an earlier Append.
            SetCamposFixos();

            // Debits from fiscal movements map to the outgoing-debit column. The ajuste values map
            // to the "other" debit and credit columns, and the estorno values map to the reversal
            // columns.
            _valorDebitosSaidas.Value = _storeDiap.ResumoApuracaoIcms.ValorDebitoMovFiscal;
            _valorOutrosDebitos.Value = _storeDiap.ResumoApuracaoIcms.ValorAjusteDebito;
            _valorEstornoCreditos.Value = _storeDiap.ResumoApuracaoIcms.ValorEstornoCredito;
            _valorCreditoEntradas.Value = _storeDiap.ResumoApuracaoIcms.ValorCreditoMovFiscal;
            _valorOutrosCreditos.Value = _storeDiap.ResumoApuracaoIcms.ValorAjusteCredito;
            _valorEstornoDebitos.Value = _storeDiap.ResumoApuracaoIcms.ValorEstornoDebito;
            _valorSaldoCredorPeriodoAnterior.Value = _storeDiap.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            // The debit balance at period end is the tax to pay, ValorImpostoRecolher. The credit
            // balance on the next line is the amount carried forward, ValorSaldoCredorTransp.
            _saldoDevedorApuradoFinalPeriodo.Value = _storeDiap.ResumoApuracaoIcms.ValorImpostoRecolher;
            _saldoCredorApuradoFinalPeriodo.Value = _storeDiap.ResumoApuracaoIcms.ValorSaldoCredorTransp;

            // Enumerates Movimentos once into a list, so every child receives the same snapshot. A
            // lazily evaluated source is not re-run per child, and it cannot change between
            // children.
            var movimentos = _storeDiap.Movimentos.ToList();

            // AppendLine receives a callback that gets a child builder. Only inside that callback
            // are the movement records asked to write, so their output goes through the builder
            // AppendLine supplies and not directly to stringBuilder.
            AppendLine(stringBuilder, stringBuilderChield =>
            {
                // Iterates the list kept from the constructor in its stored order. With an empty
                // list no child writes anything, and only this record's own output remains.
                _registroMovimentoDiaps.ForEach(c =>
                {
                    // Each child gets the whole movement list and decides for itself which
                    // movements it writes. With three children and ten movements, each of the
                    // three sees all ten.
                    c.Append(stringBuilderChield, movimentos);
                });
            });
        }

        /// <summary>
        /// Assigns the columns that come from store properties or constants rather than from the
        /// ICMS summary. It is called at the start of each Append, so any property of
        /// Estabelecimento or the store read here must be set by then.
        /// </summary>
        private void SetCamposFixos()
        {
            _ie.Value = _storeDiap.Estabelecimento.IE;
            // Enum-typed store properties are assigned as-is to numeric columns. The same happens
            // for type, periodicity and both municipalities below.
            _motivo.Value = _storeDiap.DiapMotivoEnum;
            // Both sequence counters are hard-coded to 1 on every call, whatever the store holds.
            _seqGeral.Value = 1;
            _seqParcial.Value = 1;
            _tipoDiap.Value = _storeDiap.DiapTipoEnum;
            _periodiciade.Value = _storeDiap.DiapPeriodicidadeEnum;
            _periodoInicial.Value = _storeDiap.DataInicio;
            _periodoFinal.Value = _storeDiap.DataFinal;
            // The origin municipality reads DiapOrigemDestinoEnum, while the destination reads
            // DiapDestinoEnum on the next line.
            _municipioOrigem.Value = _storeDiap.DiapOrigemDestinoEnum;
            _municipioDestino.Value = _storeDiap.DiapDestinoEnum;
            _qtdeFuncIni.Value = _storeDiap.FuncionariosInicio;
            _qtdeFuncFim.Value = _storeDiap.FuncionariosFim;
            _valorCaixaInicial.Value = _storeDiap.CaixaInicio;
            _valorCaixaFim.Value = _storeDiap.CaixaFim;
            // Converts each store boolean to one letter. For example, HouveReducaoBaseCalculo true
            // gives "S" in the base-reduction column, and HouveOperacaoInterestadual false gives
            // "N" in the interstate column.
            _movimentacaoEntradaSaida.Value = _storeDiap.HouveMovimentacaoEntradaSaida ? "S" : "N";
            _reducaoBaseCalculo.Value = _storeDiap.HouveReducaoBaseCalculo ? "S" : "N";
            _operInterestadual.Value = _storeDiap.HouveOperacaoInterestadual ? "S" : "N";
            // DateTime.Now is read twice, once for the date column and once for the time column.
            // NumericoDataGiaSp and NumericoHoraDiap each take the full DateTime.
            _dataGercaoArquivo.Value = DateTime.Now;
            _horaGeracaoArquivo.Value = DateTime.Now;
            // Constant letter written on every call, independent of the store.
            _formaCadastro.Value = "I";
            _houveMovimentacaoEstoque.Value = _storeDiap.HouveMovimentacaoEstoque ? "S" : "N";
        }
    }
}
