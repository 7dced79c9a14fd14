/*
 * Builds the register 23 line for simplified outgoing sales. Movements whose CFOP is in
 * CfopsDac.cfopsSaidasSimplificado are summed into gross revenue and collection base. Other
 * revenue is copied from the parameters. The constructor registers the five field objects through
 * AddFields, and Append sets their values before AppendLine.
 */
namespace GaldeZa.DI.DAC.Registros
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.DAC.Campos;
    using GaldeZa.DI.DAC.Enums;
    using GaldeZa.DI.DAC.Extentions;
    using GaldeZa.DI.DAC.Settings;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using TaxOne.Tipos;

    public class Tipo23_Receitas_Saidas_Simplificadas : RegistroDacWithDefaults
    {
        /// <summary>
        /// Unlike registers 22 and 24, the periods here use the full "yyyyMMdd" pattern.
        /// </summary>
        readonly NumericoPeriodoDac _periodoInicial = new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMMdd");
        readonly NumericoPeriodoDac _periodoFinal = new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMMdd");
        readonly NumericoDac _outrasReceitasPeriodo = new NumericoDac("OUTRAS_RECEITAS_PERIODO", 14, true, true, 2);
        readonly NumericoDac _receitaBrutaPeriodo = new NumericoDac("RECEITA_BRUTA_PERIODO", 14, true, true, 2);
        readonly NumericoDac _receitaBaseRecolhimento = new NumericoDac("RECEITA_BASE_RECOLHIMENTO", 14, true, true, 2);

        /// <summary>
        /// Construtor Tipo23 - Receitas - Notas Fiscais ao Consumidor. 
        /// </summary>
        public Tipo23_Receitas_Saidas_Simplificadas() : base("23")
        {
            AddFields();
        }

        void AddFields()
        {
            // Periood Inicial        
            AddField(_periodoInicial);

            // Periodo Final
            AddField(_periodoFinal);

            // Outras Receitas
            AddField(_outrasReceitasPeriodo);

            // Receita Bruta
            AddField(_receitaBrutaPeriodo);

            // Receita Base de Recolhimento
            AddField(_receitaBaseRecolhimento);
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametros = ParametroDac;
            var movimentos = ObterMovimentosSaidas().ToList();

            // The constant key Cfop = 0 puts every movement into one group, so at most one line is
            // written. With no matching movements there is no group and no line, not even for
            // OutrasReceitas. Example: movements with accounting values 100 and 40 and ICMS bases
            // 80 and 40 give one line with gross revenue 140 and collection base 120.
            var groupsByCfop = movimentos.GroupBy(c => new { Cfop = 0 })
                .OrderBy(c => c.Key.Cfop);

            foreach (var item in groupsByCfop)
            {
                if (!item.IsEmpty())
                {
                    // Periodo Inicial
                    _periodoInicial.Value = parametros.DataInicio;

                    // Periodo Final
                    _periodoFinal.Value = parametros.DataFinal;

                    // Copied from ParametroDac as it is, not summed from the movements.
                    _outrasReceitasPeriodo.Value = parametros.OutrasReceitas;

                    // Receita Bruta
                    _receitaBrutaPeriodo.Value = item.Sum(c => c.ValorContabil);

                    // Receita Base de Recolhimento
                    _receitaBaseRecolhimento.Value = item.Sum(c => c.BaseIcms);

                    AppendLine(stringBuilder);
                }
            }
        }
        /// <summary>
        /// Filters ParametroDac.Movimentos to the simplified outgoing CFOPs. The list built here
        /// holds only that one CfopsDac list.
        /// </summary>
        IEnumerable<Movimento> ObterMovimentosSaidas()
        {
            var cfopsSaidas = new List<string>();

            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasSimplificado);

            return ParametroDac.Movimentos.SomenteComCfops(cfopsSaidas.ToArray()).ToList();
        }
    }
}
