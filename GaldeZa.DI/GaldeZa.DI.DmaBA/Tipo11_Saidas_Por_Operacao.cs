/*
 * Builds the DMA-BA record "11" lines, which break down exit movements by destination group and
 * detail type. Append gets the exit movements through CfopsDma.ObterMovimentosSaidas and walks a
 * fixed table of three destination groups whose rows pair a detail type with a CFOP set. It writes
 * one line per row with matches, loading four sums into shared field objects before each
 * AppendLine. For the outside-state group only, matches are further filtered by state. A final
 * totalizer line sums all exit movements without any of these filters.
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
    /// The field objects are built once and reused for every line; _status keeps its constant "S"
    /// because Append never assigns it.
    /// </summary>
    public class Tipo11_Saidas_Por_Operacao : RegistroDmaBaWithDefaults
    {
        #region Fields

        /// <summary>
        /// 00 Identificador do submenu de Saídas
        /// Conteúdo: Texto: “S”
        /// </summary>
        private readonly AlphaDmaBa _status = new AlphaDmaBa("STATUS", 1, false, false, "S");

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
        private readonly NumericoZeroEsquerda _valorContabilSaidas = new NumericoZeroEsquerda("VL_CONTABIL_SAIDAS", 12, true, true, 2, true);

        /// <summary>
        /// 04 Valor da base de cálculo
        /// Conteúdo: numérico ponto decimal
        /// </summary>
        private readonly NumericoZeroEsquerda _valorBaseCalculoSaidas = new NumericoZeroEsquerda("VL_BASE_CALCULO_SAIDAS", 12, true, true, 2, true);

        /// <summary>
        /// 05 Valor das isentas ou não tributadas
        /// Conteúdo: numérico ponto decimal
        /// </summary>
        private readonly NumericoZeroEsquerda _valorIsentasOuNaoTribSaidas = new NumericoZeroEsquerda("VL_ISENTAS_OU_NAO_TRIBUT", 12, true, true, 2, true);

        /// <summary>
        /// 06 Valor das outras
        /// Conteúdo: numérico ponto decimal
        /// </summary>
        private readonly NumericoZeroEsquerda _valorOutrasSaidas = new NumericoZeroEsquerda("VALOR_OUTRAS_SAIDAS", 12, true, true, 2, true);

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Hands record type "11" to the base and registers the fields that Append fills.
        /// </summary>
        public Tipo11_Saidas_Por_Operacao() : base("11")
        {
            AddFields();
        }

        #endregion Constructor

        #region Methods

        private void AddFields()
        {
            // Registration follows the field numbers 00 to 06 given in the summaries.
            AddField(_status);
            AddField(_numeroDetalhamento);
            AddField(_tipoDetalhamento);
            AddField(_valorContabilSaidas);
            AddField(_valorBaseCalculoSaidas);
            AddField(_valorIsentasOuNaoTribSaidas);
            AddField(_valorOutrasSaidas);
        }

        /// <summary>
        /// Always ends with exactly one totalizer line, even with no exit movements, in which case
        /// the sums are 0. chaveRegistroSuperior is not read.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A single materialised list is shared by every row filter and by the totalizer.
            List<Movimento> movimentosDeSaidas = CfopsDma.ObterMovimentosSaidas(ParametroDmaBa.Movimentos).ToList();

            // Rows are written in table order. The first two groups have seven rows each and the
            // third has four.
            var detalhamentosArray = new[]
           {
                    new
                    {
                        NumeroDetalhamento = (int)NumeroDetalhamentoEnumSaidas.DentroDoEstadoDaBa,
                        Detalhamentos = new[]
                        {
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Vendas, Cfops = CfopsDma.DentroDoEstadoSaidas(CfopsDma.cfopsSaidasVendas) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Transferencias, Cfops = CfopsDma.DentroDoEstadoSaidas(CfopsDma.cfopsSaidasTransferencias) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.DevolucoesAnulacoes, Cfops = CfopsDma.DentroDoEstadoSaidas(CfopsDma.cfopsSaidasDevolucoesAnulacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.EnergiaEletrica, Cfops = CfopsDma.DentroDoEstadoSaidas(CfopsDma.cfopsSaidasEnergia) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Comunicacoes, Cfops = CfopsDma.DentroDoEstadoSaidas(CfopsDma.cfopsSaidasComunicacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Transportes, Cfops = CfopsDma.DentroDoEstadoSaidas(CfopsDma.cfopsSaidasTransportes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Outras, Cfops = CfopsDma.DentroDoEstadoSaidas(CfopsDma.cfopsSaidasOutras) }
                        }
                    },
                    new
                    {
                        NumeroDetalhamento = (int)NumeroDetalhamentoEnumSaidas.ForaDoEstadoDaBa,
                        Detalhamentos = new[]
                        {
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Vendas, Cfops = CfopsDma.ForaDoEstadoSaidas(CfopsDma.cfopsSaidasVendas) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Transferencias, Cfops = CfopsDma.ForaDoEstadoSaidas(CfopsDma.cfopsSaidasTransferencias) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.DevolucoesAnulacoes, Cfops = CfopsDma.ForaDoEstadoSaidas(CfopsDma.cfopsSaidasDevolucoesAnulacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.EnergiaEletrica, Cfops = CfopsDma.ForaDoEstadoSaidas(CfopsDma.cfopsSaidasEnergia) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Comunicacoes, Cfops = CfopsDma.ForaDoEstadoSaidas(CfopsDma.cfopsSaidasComunicacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Transportes, Cfops = CfopsDma.ForaDoEstadoSaidas(CfopsDma.cfopsSaidasTransportes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Outras, Cfops = CfopsDma.ForaDoEstadoSaidas(CfopsDma.cfopsSaidasOutras) }
                        }
                    },
                    new
                    {
                        NumeroDetalhamento = (int)NumeroDetalhamentoEnumSaidas.ParaoExterior,
                        Detalhamentos = new[]
                        {
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Vendas, Cfops = CfopsDma.Exterior(CfopsDma.cfopsSaidasVendas) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.Transferencias, Cfops = CfopsDma.Exterior(CfopsDma.cfopsExteriorDevolucoesAnulacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.DevolucoesAnulacoes, Cfops = CfopsDma.Exterior(CfopsDma.cfopsExteriorComunicacoes) },
                            new { TipoDetalhamento = TipoDetalhamentoSaidaEnum.EnergiaEletrica, Cfops = CfopsDma.Exterior(CfopsDma.cfopsExteriorOutras) }
                        }
                    }
            };

            // Indexing into the array gives access to the current group's NumeroDetalhamento,
            // which the state-filter check below needs.
            for (int i = 0; i < detalhamentosArray.Length; i++)
            {
                foreach (var item in detalhamentosArray[i].Detalhamentos)
                {
                    // Each row filters the full exit list independently.
                    List<Movimento> movimentosFiltrados = movimentosDeSaidas.SomenteComCfops(item.Cfops).ToList();
                    // Rows with no CFOP match are skipped, so they produce no line.
                    if (!movimentosFiltrados.Any())
                        continue;

                    // This check runs after the emptiness check. If SomenteSemEstados leaves the
                    // list empty, the line is still written, with zero sums.
                    if (detalhamentosArray[i].NumeroDetalhamento == (int)NumeroDetalhamentoEnumSaidas.ForaDoEstadoDaBa)
                    {
                        movimentosFiltrados = movimentosFiltrados.SomenteSemEstados("BA", "EX").ToList(); // EX é passado, pois Cfops.DMA tem algums registros com esse valor
                    }

                    // Overwrites the values from the previous line; every variable field is
                    // reassigned before AppendLine.
                    _numeroDetalhamento.Value = detalhamentosArray[i].NumeroDetalhamento;
                    _tipoDetalhamento.Value = item.TipoDetalhamento;
                    // The sums use the state-filtered list for the outside-state group and the
                    // CFOP-filtered list for the other groups.
                    _valorContabilSaidas.Value = movimentosFiltrados.Sum(c => c.ValorContabil);
                    _valorBaseCalculoSaidas.Value = movimentosFiltrados.Sum(c => c.BaseIcms);
                    _valorIsentasOuNaoTribSaidas.Value = movimentosFiltrados.Sum(c => c.ValorIcsmIsentas);
                    _valorOutrasSaidas.Value = movimentosFiltrados.Sum(c => c.ValorIcmsOutras);
                    AppendLine(stringBuilder);
                }
            }


            // The totalizer sums movimentosDeSaidas directly, so it includes movements dropped by
            // the state filter and movements that no row matched. For example, a BA movement with
            // an outside-state CFOP adds to this line but to no detail line.
            _numeroDetalhamento.Value = NumeroDetalhamentoEnumSaidas.Totalizador;
            _tipoDetalhamento.Value = TipoDetalhamentoSaidaEnum.Totalizador;
            _valorContabilSaidas.Value = movimentosDeSaidas.Sum(c => c.ValorContabil);
            _valorBaseCalculoSaidas.Value = movimentosDeSaidas.Sum(c => c.BaseIcms);
            _valorIsentasOuNaoTribSaidas.Value = movimentosDeSaidas.Sum(c => c.ValorIcsmIsentas);
            _valorOutrasSaidas.Value = movimentosDeSaidas.Sum(c => c.ValorIcmsOutras);
            AppendLine(stringBuilder);
        }
        #endregion Methods
    }
}
