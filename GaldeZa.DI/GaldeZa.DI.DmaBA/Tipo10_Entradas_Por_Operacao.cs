/*
 * Builds the DMA-BA record "10" lines, which break down entry movements by origin group and detail
 * type. Append takes the entry movements from ParametroDmaBa.Movimentos through
 * CfopsDma.ObterMovimentosEntrada. It then walks a fixed table of three origin groups, each
 * holding rows that pair a detail type with a CFOP set. For every row with at least one matching
 * movement, it loads four sums into the shared field objects and calls AppendLine. A closing
 * totalizer line sums every entry movement. The same field instances are overwritten before each
 * line, so each AppendLine must come after the assignments for its own line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DmaBA
{
    /// <summary>
    /// The field objects are created once per instance and reused for every line Append writes;
    /// only their values change between lines, while _status keeps its constant "E".
    /// </summary>
    public class Tipo10_Entradas_Por_Operacao : RegistroDmaBaWithDefaults
    {
        #region Fields

        /// <summary>
        /// 00 Identificador do submenu de entradas
        /// Conteúdo: Texto: “E”
        /// </summary>
        private readonly AlphaDmaBa _status = new AlphaDmaBa("STATUS", 1, false, false, "E");

        /// <summary>
        /// 01 Número do Detalhamento
        /// Conteúdo: numérico
        /// </summary>
        private readonly NumericoDmaBa _numeroDetalhamento = new NumericoDmaBa("NR_DETALHAMENTO", 1, true, true, 0);

        /// <summary>
        /// 02 Tipo de detalhamento
        /// Conteúdo: numérico
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _tipoDetalhamento = new NumericoCodigoIdentificacaoDmaBa("TIPO_DETALHAMENTO", 2, true);

        /// <summary>
        /// 03 Valor contábil
        /// Conteúdo: numérico ponto decimal
        /// </summary>
        private readonly NumericoZeroEsquerda _valorContabilEntradas = new NumericoZeroEsquerda("VL_CONTABIL_ENTRADAS", 12, true, true, 2, true);

        /// <summary>
        /// 04 Valor da base de cálculo
        /// Conteúdo: numérico ponto decimal
        /// </summary>
        private readonly NumericoZeroEsquerda _valorBaseCalculoEntradas = new NumericoZeroEsquerda("VL_BASE_CALCULO_ENTRADAS", 12, true, true, 2, true);

        /// <summary>
        /// 05 Valor das isentas ou não tributadas
        /// Conteúdo: numérico ponto decimal
        /// </summary>
        private readonly NumericoZeroEsquerda _valorIsentasOuNaoTribEntradas = new NumericoZeroEsquerda("VL_ISENTAS_OU_NAO_TRIBUT", 12, true, true, 2, true);

        /// <summary>
        /// 06 Valor das outras
        /// Conteúdo: numérico ponto decimal
        /// </summary>
        private readonly NumericoZeroEsquerda _valorOutrasEntradas = new NumericoZeroEsquerda("VALOR_OUTRAS_ENTRADAS", 12, true, true, 2, true);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Hands record type "10" to the base and registers the fields, so an instance is ready for
        /// Append right after construction.
        /// </summary>
        public Tipo10_Entradas_Por_Operacao() : base("10")
        {
            AddFields();
        }

        #endregion Constructor

        #region Methods

        private void AddFields()
        {
            // Registration follows the field numbers 00 to 06 given in the summaries above,
            // starting with the constant status field.
            AddField(_status);
            AddField(_numeroDetalhamento);
            AddField(_tipoDetalhamento);
            AddField(_valorContabilEntradas);
            AddField(_valorBaseCalculoEntradas);
            AddField(_valorIsentasOuNaoTribEntradas);
            AddField(_valorOutrasEntradas);
        }

        /// <summary>
        /// Writes zero or more detail lines and then exactly one totalizer line. When there are no
        /// entry movements, only the totalizer is written, and its four sums are 0 because LINQ Sum
        /// returns 0 on an empty sequence. chaveRegistroSuperior is not read here.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Materialised once with ToList, so every row filter and the totalizer scan the same
            // list instead of re-running the selection each time.
            List<Movimento> movimentos = CfopsDma.ObterMovimentosEntrada(ParametroDmaBa.Movimentos).ToList();

            // Anonymous-type table. Each outer entry holds an origin code and its rows, and each
            // row pairs a detail type with a CFOP set built by DentroDoEstadoEntradas,
            // ForaDoEstadoEntradas or Exterior from a category list. Row order here is the order
            // in which lines are written. The first two groups have nine rows each and the third
            // has six.
            var detalhamentosArray = new[]
            {
                    new
                    {
                        // Stored as int and later assigned unchanged to _numeroDetalhamento for
                        // every line of this group.
                        NumeroDetalhamento = (int)NumeroDetalhamentoEnum.DentroDoEstadoDaBa,
                        Detalhamentos = new[]
                        {
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Compras, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.CfopsEntradasCompras) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Transferencias, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasTransferencias) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.DevolucoesAnulacoes, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasDevolucoesAnulacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.EnergiaEletrica, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.CfopsEnergiaEletricaPetroleo) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Comunicacoes, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasComunicacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Transportes, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasTransportes) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.AtivoImobilizado, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasAtivoImob) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.MatParaUsoConsumo, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasMatUsoConsumo) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Outras, Cfops = CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasOutras) }
                        }
                    },
                    new
                    {
                        NumeroDetalhamento = (int)NumeroDetalhamentoEnum.ForaDoEstadoDaBa,
                        Detalhamentos = new[]
                        {
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Compras, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.CfopsEntradasCompras) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Transferencias, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasTransferencias) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.DevolucoesAnulacoes, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasDevolucoesAnulacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.EnergiaEletrica, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.CfopsEnergiaEletricaPetroleo) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Comunicacoes, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasComunicacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Transportes, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasTransportes) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.AtivoImobilizado, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasAtivoImob) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.MatParaUsoConsumo, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasMatUsoConsumo) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Outras, Cfops = CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasOutras) }
                        }
                    },
                    new
                    {
                        NumeroDetalhamento = (int)NumeroDetalhamentoEnum.DoExterior,
                        Detalhamentos = new[]
                        {
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Compras, Cfops = CfopsDma.Exterior(CfopsDma.CfopsEntradasCompras) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Transferencias, Cfops = CfopsDma.Exterior(CfopsDma.cfopsExteriorDevolucoesAnulacoesEntradas) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.DevolucoesAnulacoes, Cfops = CfopsDma.Exterior(CfopsDma.cfopsEntradasComunicacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.EnergiaEletrica, Cfops = CfopsDma.Exterior(CfopsDma.cfopsExteriorAtivoImob) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Comunicacoes, Cfops = CfopsDma.Exterior(CfopsDma.cfopsExteriorMatUsoConsumo) },
                            new { TipoDetalhamento = TipoDetalhamentoEntradaEnum.Transportes, Cfops = CfopsDma.Exterior(CfopsDma.cfopsEntradasOutras) }
                        }
                    }
            };

            // The outer loop runs over origin groups and the inner loop over their rows, so output
            // is grouped by origin: all inside-state rows first, then outside-state rows, then the
            // rows of the third group.
            foreach (var detalhamento in detalhamentosArray)
            {
                foreach (var item in detalhamento.Detalhamentos)
                {
                    // Each row filters the whole entry list independently, and nothing is removed
                    // from movimentos after a match.
                    List<Movimento> movimentosFiltrados = movimentos.SomenteComCfops(item.Cfops).ToList();

                    // Rows with no matching movement are skipped, so no all-zero detail line is
                    // written. For example, if every movement matches only the inside-state
                    // Compras set, the output is that one line plus the totalizer.
                    if (movimentosFiltrados.IsEmpty())
                        continue;

                    // These assignments overwrite whatever the previous line left in the shared
                    // fields. All six variable values are set before AppendLine.
                    _numeroDetalhamento.Value = detalhamento.NumeroDetalhamento;
                    _tipoDetalhamento.Value = item.TipoDetalhamento;
                    // Each sum adds one movement property over the filtered rows. For example,
                    // ValorContabil values 100.00 and 50.50 give 150.50, which goes into a 12-wide
                    // field with 2 decimals.
                    _valorContabilEntradas.Value = movimentosFiltrados.Sum(c => c.ValorContabil);
                    _valorBaseCalculoEntradas.Value = movimentosFiltrados.Sum(c => c.BaseIcms);
                    _valorIsentasOuNaoTribEntradas.Value = movimentosFiltrados.Sum(c => c.ValorIcsmIsentas);
                    _valorOutrasEntradas.Value = movimentosFiltrados.Sum(c => c.ValorIcmsOutras);
                    AppendLine(stringBuilder);
                }
            }

            // The totalizer uses the unfiltered entry list. It therefore counts movements that no
            // row matched, and it equals the sum of the detail lines only when the rows cover
            // every movement exactly once.
            _numeroDetalhamento.Value = NumeroDetalhamentoEnum.Totalizador;
            _tipoDetalhamento.Value = TipoDetalhamentoEntradaEnum.Totalizador;
            _valorContabilEntradas.Value = movimentos.Sum(c => c.ValorContabil);
            _valorBaseCalculoEntradas.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIsentasOuNaoTribEntradas.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutrasEntradas.Value = movimentos.Sum(c => c.ValorIcmsOutras);
            AppendLine(stringBuilder);
        }
        #endregion Methods
    }
}
