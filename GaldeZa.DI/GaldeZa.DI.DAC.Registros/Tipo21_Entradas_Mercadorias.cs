/*
 * Builds record 21, entries of goods, with one line per CFOP. Append filters
 * ParametroDac.Movimentos to the entry CFOPs gathered by ObterMovimentosEntrada and passes them
 * through SomenteSemEstados with six state codes. It then groups the movements by Cfop in
 * ascending order and writes each group's period and summed values with AppendLine. After all
 * record 21 lines, every child record given to the constructor appends its own lines in turn.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAC.Registros
{
    /// <summary>
    ///  Registro 21
    /// </summary>
    public class Tipo21_Entradas_Mercadorias : RegistroDac
    {
        private readonly NumericoPeriodoDac _periodoInicial =
            new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");

        private readonly NumericoPeriodoDac _periodoFinal =
            new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        /// <summary>
        /// Scale 0, so the CFOP goes through Convert.ToInt64 and is left-padded to four characters.
        /// A non-numeric CFOP raises FormatException naming the field.
        /// </summary>
        private readonly NumericoDac _CFOP =
            new NumericoDac("CFOP", 4, true);

        /// <summary>
        /// Value fields have 14 characters and two decimal places. The comma from the pt-BR
        /// formatting is removed, so the cents stay as the last two digits.
        /// </summary>
        private readonly NumericoDac _valorContabilEntradas =
            new NumericoDac("VL_CONTABIL_ENTRADAS", 14, true, true, 2);

        private readonly NumericoDac _valorBaseCalculoEntradas =
            new NumericoDac("VL_BASE_CALCULO_ENTRADAS", 14, true, true, 2);

        private readonly NumericoDac _valorIcms =
            new NumericoDac("VL_ICMS", 14, true, true, 2);

        private readonly NumericoDac _valorIsentas =
            new NumericoDac("VL_ICMS_ISENTAS_NAO_TRIBT", 14, true, true, 2);

        private readonly NumericoDac _valorOutrasEntradas =
            new NumericoDac("VL_OUTRAS_ENTRADAS", 14, true, true, 2);

        private readonly NumericoDac _valorContabilICMSSAntecipado =
            new NumericoDac("VL_CONTABIL_ICMS_ANTECIPADO", 14, true, true, 2);

        public Tipo21_Entradas_Mercadorias(IEnumerable<RegistroDac> registroEstabelecimentos) : base("21")
        {
            AddFields();

            // The child records are stored here and written only at the end of Append, after this
            // record's own lines.
            AddRecords(registroEstabelecimentos.ToList<IRegistro>());
        }

        /// <summary>
        ///  Adicionado os campos ao Registro
        /// </summary>
        private void AddFields()
        {
            AddField(_periodoInicial);

            AddField(_periodoFinal);

            AddField(_CFOP);

            AddField(_valorContabilEntradas);

            AddField(_valorBaseCalculoEntradas);

            AddField(_valorIcms);

            AddField(_valorIsentas);

            AddField(_valorOutrasEntradas);

            AddField(_valorContabilICMSSAntecipado);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            IParametroDac parametro = ParametroDac;

            var movimentos = ObterMovimentosEntrada();

            // ToList fixes the filtered set before grouping. The anonymous key groups by the Cfop
            // value alone, and OrderBy writes the lines in ascending CFOP order.
            var groupMovimentos = movimentos.SomenteSemEstados("RS", "SC", "PR", "SP", "RJ", "MG").ToList().GroupBy(c => new { c.Cfop }).OrderBy(c => c.Key.Cfop);

            foreach (var item in groupMovimentos)
            {
                // A group that IsEmpty reports as empty writes no line.
                if (item.IsEmpty())
                {
                    continue;
                }

                _CFOP.Value = item.Key.Cfop;
                // The period is the same on every line, taken from the parameters.
                _periodoInicial.Value = parametro.DataInicio;
                _periodoFinal.Value = parametro.DataFinal;
                // Each sum covers only the current CFOP group. For example, two movements in one
                // CFOP with ValorContabil 100.00 and 50.25 produce one line carrying 150.25.
                _valorContabilEntradas.Value = item.Sum(c => c.ValorContabil);
                _valorBaseCalculoEntradas.Value = item.Sum(c => c.BaseIcms);
                _valorIcms.Value = item.Sum(c => c.ValorIcms);
                _valorIsentas.Value = item.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasEntradas.Value = item.Sum(c => c.ValorIcmsOutras);
                // This field takes the sum of BaseIcmsStAntecipado.
                _valorContabilICMSSAntecipado.Value = item.Sum(c => c.BaseIcmsStAntecipado);

                AppendLine(stringBuilder);
            }

            // Children are appended without a parent key.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        /// <summary>
        /// Concatenates nineteen CfopsDac lists into one array and filters ParametroDac.Movimentos
        /// with SomenteComCfops. ToList materialises the result, so Append's later grouping and
        /// sums do not rerun the filter.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosEntrada()
        {
            List<string> cfops = new List<string>();
            cfops.AddRange(CfopsDac.CfopsEnergiaEletricaPetroleo);
            cfops.AddRange(CfopsDac.CfopsEntradasCompras);
            cfops.AddRange(CfopsDac.cfopsEntradasTransferencias);
            cfops.AddRange(CfopsDac.cfopsEntradasDevolucoesAnulacoes);
            cfops.AddRange(CfopsDac.cfopsEntradasComunicacoes);
            cfops.AddRange(CfopsDac.cfopsEntradasTransportes);
            cfops.AddRange(CfopsDac.cfopsEntradasAtivoImob);
            cfops.AddRange(CfopsDac.cfopsEntradasMatUsoConsumo);
            cfops.AddRange(CfopsDac.cfopsEntradasOutras);
            cfops.AddRange(CfopsDac.cfopsExteriorDevolucoesAnulacoesEntradas);
            cfops.AddRange(CfopsDac.cfopsExteriorComunicacoesEntradas);
            cfops.AddRange(CfopsDac.cfopsExteriorAtivoImob);
            cfops.AddRange(CfopsDac.cfopsExteriorMatUsoConsumo);
            cfops.AddRange(CfopsDac.cfopsExteriorOutrasEntradas);
            cfops.AddRange(CfopsDac.cfopAquisicaoMaterial);
            cfops.AddRange(CfopsDac.cfopTransfParaAtivoImob);
            cfops.AddRange(CfopsDac.cfopTransfMaterial);
            cfops.AddRange(CfopsDac.cfopEntradasRetornos);
            cfops.AddRange(CfopsDac.cfopOutrasEntradasAquisicoes);
            return ParametroDac.Movimentos.SomenteComCfops(cfops.ToArray()).ToList();
        }
    }
}
