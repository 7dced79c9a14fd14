/*
 * Builds the register 22 lines for outgoing goods, one line per CFOP with summed values.
 * ObterMovimentosSaidas keeps only the movements whose CFOP is in nine outgoing CFOP lists. Append
 * groups those movements by CFOP and, for each group, overwrites the shared field objects before
 * calling AppendLine. The constructor registers the fields through AddFields. The period fields
 * take DataInicio and DataFinal from ParametroDac, so every line written by one call has the same
 * period.
 */
using LinqToDB;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enums;
using GaldeZa.DI.DAC.Extentions;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo22_Saidas_Mercadorias : RegistroDacWithDefaults
    {
        /// <summary>
        /// Both period fields here use the "yyyyMM" pattern, while register 23 uses "yyyyMMdd".
        /// </summary>
        readonly NumericoPeriodoDac _periodoInicial = new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");
        readonly NumericoPeriodoDac _periodoFinal = new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");
        readonly NumericoDac _CFOP = new NumericoDac("CFOP", 4, true, true, 0);
        readonly NumericoDac _valorContabilSaidas = new NumericoDac("VL_CONTABIL_Saidas", 14, true, true, 2);
        readonly NumericoDac _valorBaseCalculoSaidas = new NumericoDac("VL_BASE_CALCULO_Saidas", 14, true, true, 2);
        readonly NumericoDac _valorIcms = new NumericoDac("VL_ICMS", 14, true, true, 2);
        readonly NumericoDac _valorIsentas = new NumericoDac("VL_ICMS_ISENTAS_NAO_TRIBT", 14, true, true, 2);
        readonly NumericoDac _valorOutrasSaidas = new NumericoDac("VL_OUTRAS_Saidas", 14, true, true, 2);
        readonly NumericoDac _valorContabilICMSSAntecipado = new NumericoDac("VL_CONTABIL_ICMS_ANTECIPADO", 14, true, true, 2);
        public Tipo22_Saidas_Mercadorias() : base("22")
        {
            AddFields();
        }

        /// <summary>
        /// Called once from the constructor, and passes the nine field objects to AddField in this
        /// order.
        /// </summary>
        private void AddFields()
        {
            // Periood Inicial        
            AddField(_periodoInicial);

            // Periodo Final
            AddField(_periodoFinal);

            // CFOP
            AddField(_CFOP);

            // VALOR CONTABIL Saidas
            AddField(_valorContabilSaidas);

            // VALOR BASE CALCULO Saidas
            AddField(_valorBaseCalculoSaidas);

            // VALOR ICMS
            AddField(_valorIcms);

            // VALOR ICMS ISENTAS NAO TRIBT
            AddField(_valorIsentas);

            // VALOR OUTRAS Saidas
            AddField(_valorOutrasSaidas);

            // VALOR CONTABIL ICMS ANTECIPADO
            AddField(_valorContabilICMSSAntecipado);
        }

        /// <summary>
        /// Writes one line per distinct CFOP among the filtered movements. Example: two movements
        /// with CFOP A and accounting values 100 and 50, plus one with CFOP B and 30, give two
        /// lines: A with 150 and B with 30. When no movement matches, there are no groups and
        /// nothing is appended.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            var parametros = ParametroDac;

            var movimentosSaidas = ObterMovimentosSaidas().ToList();
            // Ordering by the key makes the lines come out in ascending CFOP order, whatever order
            // the movements had.
            var groupsByCfop = movimentosSaidas.GroupBy(c => new { c.Cfop })
                            .OrderBy(c => c.Key.Cfop);

            foreach (var item in groupsByCfop)
            {
                if (!item.IsEmpty())
                {
                    // Periodo Inicial
                    _periodoInicial.Value = parametros.DataInicio;

                    // Periodo Final
                    _periodoFinal.Value = parametros.DataFinal;

                    // CFOP
                    _CFOP.Value = item.Key.Cfop;

                    // Valor Contabil
                    _valorContabilSaidas.Value = item.Sum(c => c.ValorContabil);

                    _valorBaseCalculoSaidas.Value = item.Sum(c => c.BaseIcms);

                    _valorIcms.Value = item.Sum(c => c.ValorIcms);

                    _valorIsentas.Value = item.Sum(c => c.ValorIcsmIsentas);

                    _valorOutrasSaidas.Value = item.Sum(c => c.ValorIcmsOutras);

                    // This field is filled from BaseIcmsStAntecipado, a base value of the
                    // movements, not from an ICMS amount.
                    _valorContabilICMSSAntecipado.Value = item.Sum(c => c.BaseIcmsStAntecipado);

                    // Only the builder is passed, so this group's values reach AppendLine through
                    // the fields set above; that is why every assignment comes first.
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Joins the nine CfopsDac lists into one array and passes it to SomenteComCfops to filter
        /// ParametroDac.Movimentos, then materializes the result. A code listed in two lists stays
        /// in the array twice.
        /// </summary>
        IEnumerable<Movimento> ObterMovimentosSaidas()
        {
            var cfopsSaidas = new List<string>();

            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasVendas);
            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasTransferencias);
            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasDevolucoesAnulacoes);
            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasEnergia);
            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasComunicacoes);
            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasTransportes);
            cfopsSaidas.AddRange(CfopsDac.cfopsSaidasOutras);
            cfopsSaidas.AddRange(CfopsDac.cfopsExteriorComunicacoes);
            cfopsSaidas.AddRange(CfopsDac.cfopsExteriorOutras);

            return ParametroDac.Movimentos.SomenteComCfops(cfopsSaidas.ToArray()).ToList();
        }
    }
}
