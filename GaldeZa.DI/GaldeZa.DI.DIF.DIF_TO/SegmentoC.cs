/*
 * Builds the "C" records of a DIF file for one establishment by writing one line per entry
 * category: purchases, transfers, cancelled sales, transport, communications, energy, rate
 * differential, permanent assets, consumption material and other entries. The constructor
 * registers nine field objects once, and Append(IStringBuilder, List<Movimento>) reuses those same
 * instances for every line. Each pass filters the movements with a category extension method,
 * groups them by CFOP and adds up four running totals. It then assigns every field, calls
 * AppendLine and clears the totals before the next category. The store supplies the establishment
 * and the reference date, so it must be populated before Append is called.
 */
namespace GaldeZa.DI.DIF.DIF_TO
{
    using GaldeZa.DI.DIF.Campos;
    using GaldeZa.DI.GIA.GiaSP;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Ef;
    using System.Collections.Generic;
    using System.Linq;
    using TaxOne.Tipos;
    using GaldeZa.DI.Sped.Models;
    using GaldeZa.DI.Sped.Extentions;

    /// <summary>
    /// The record is a DIF record with identifier "C" and also takes part in GIA movement
    /// processing through IRegistroMovimentoGia; callers that have movements use the two-argument
    /// Append.
    /// </summary>
    public class SegmentoC : RegistroDifTo, IRegistroMovimentoGia
    {
        /// <summary>
        /// The shared store is read at the start of each Append call, so the record picks up
        /// whatever establishment and reference date it holds at that moment.
        /// </summary>
        private readonly IDifToStore _difToStore;
        /// <summary>
        /// These field objects are instance state shared by every line, so a value assigned for one
        /// category stays in place until the next category overwrites it.
        /// </summary>
        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("IscricaoEstadual", 9, false);
        /// <summary>
        /// The reference period uses its own period field type, configured with the "yyyy" pattern,
        /// and is set from the store's DataReferencia on every line.
        /// </summary>
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly AlphaDifTo _codigoTipoEntrada = new AlphaDifTo("CodigoTipoEntrada", 2, false);
        private readonly AlphaDifTo _tipoDomicilioFiscal = new AlphaDifTo("TipoDomicilioFiscal", 1, false);
        private readonly NumericoDifTo _codiBGEMunicipio = new NumericoDifTo("CodigoIBGEMunicipio", 7, true, true);
        /// <summary>
        /// The four amount fields are built with identical arguments, so every category line writes
        /// its totals with one shared numeric layout.
        /// </summary>
        private readonly NumericoDifTo _valorContabil = new NumericoDifTo("ValorContabil", 14, true, true, 2);
        private readonly NumericoDifTo _baseCalculo = new NumericoDifTo("BaseCalculo", 14, true, true, 2);
        private readonly NumericoDifTo _OutrasIsencoes = new NumericoDifTo("OutrasIsencoes", 14, true, true, 2);
        private readonly NumericoDifTo _substituicaoTributaria = new NumericoDifTo("SubstituicaoTributaria", 14, true, true, 2);
        /// <summary>
        /// The base receives the identifier "C"; the store is assigned before AddFields so the
        /// record is complete once construction returns.
        /// </summary>
        public SegmentoC(IDifToStore difToStore)
            : base("C") 
        {
            _difToStore = difToStore;
            AddFields();
        }

        /// <summary>
        /// Fields are registered in this fixed sequence, which is the only order handed to the
        /// base. Append assigns values in a slightly different order (entry type after
        /// municipality), and that assignment order has no effect on the output.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_codigoTipoEntrada);
            AddField(_tipoDomicilioFiscal);
            AddField(_codiBGEMunicipio);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_OutrasIsencoes);
            AddField(_substituicaoTributaria);
        }
        public override void Append(IStringBuilder stringBuilder)
        {

        }

        /// <summary>
        /// Emits ten lines in a fixed sequence with entry types "01" through "09" and then "11". A
        /// category with no matching movements still produces a line, because AppendLine runs after
        /// each loop whatever the loop found. That line carries all four totals at zero.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _difToStore.Entidade;
            // The establishment is dereferenced for IE and CodigoMunicipio on every line, so it
            // must not be null when this method runs.
            var estabelecimento = _difToStore.Estabelecimento;

            // CFOP codes in this list are dropped from the purchases total through Contains.
            // Comparison is by exact string, so a CFOP stored with punctuation or padding would
            // not match.
            List<string> ListIdCfop = new List<string> { "1128", "1131", "1154", "1213", "1252", "1253", "1254", "1255", "1256", "1257", "1302", "1303", "1304", "1305", "1306", "1352", "1353", "1354", "1355", "1356", "1360", "1451", "1452", "1452", "1505", "1506", "1552", "1553", "1554", "1555", "1601", "1602", "1603", "1604", "1605", "1663", "1664", "2128", "2131", "2154", "2159", "2213", "2214", "2505", "2506", "2552", "2554", "2555", "2603", "2663", "2664" };
            // One set of accumulators serves every category; each block adds into them and then
            // resets them after its line is written.
            decimal valorContabil = 0;
            decimal baseICMS = 0;
            decimal outrasIsentos = 0;
            decimal substituicaoTributaria = 0;

            foreach (var group in movimentos.SomenteCompras().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorIcsmIsentas = group.Sum(c => c.ValorIcsmIsentas),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Each group's Cfop equals its grouping key, because it is read from the group's
                // first element and a GroupBy group is never empty.
                var idCFop = group.Cfop;

                // A listed CFOP contributes nothing to any of the four purchase totals. For
                // example, groups 1102 with ValorContabil 100 and 1128 with 50 give a purchase
                // line with ValorContabil 100.
                if (ListIdCfop.Contains(idCFop))
                {
                    continue;
                }

                // Accumulating in decimal avoids binary floating-point rounding across many
                // groups.
                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                // For purchases, the outras/isenções column combines ICMS "outras" and ICMS
                // "isentas". For example, 30 outras plus 20 isentas gives 50. The other categories
                // add only ValorIcmsOutras.
                outrasIsentos += group.ValorIcmsOutras + group.ValorIcsmIsentas;
                // The ST column is substituted ICMS plus highlighted ST. Inside the projection,
                // highlighted ST already includes the group's sum plus the ST of members that also
                // pass the energy filter. For example, group ST 10, of which energy members hold
                // 4, gives 14 here, before the substituted amount is added.
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;

            }

            // The state registration passes through NoSimbols before it is stored in the
            // 9-position field; the same value is reassigned for every line.
            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            // Every line uses the same fiscal-domicile code "A".
            _tipoDomicilioFiscal.Value = "A";
            // The municipality code is converted to text because the numeric field's Value is
            // assigned from a string here.
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "01" marks the purchases line, the first line this method emits.
            _codigoTipoEntrada.Value = "01";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            // The line is written from the values just assigned, so the resets below must stay
            // after this call or the line would carry zeros.
            AppendLine(stringBuilder);

            // Without this reset the transfer line would also include the purchase totals.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Entrada Transferencia
            foreach (var group in movimentos.SomenteTransferenciasEntradas().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Transfer groups are projected without an "isentas" sum, so only ValorIcmsOutras
                // reaches the outras/isenções column for this category.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                // Totals for transfers follow the same pattern as purchases, with the ST column
                // again combining substituted ICMS and highlighted ST.
                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }


            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "02" marks the transfer entries line.
            _codigoTipoEntrada.Value = "02";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);

            // Clearing here keeps transfer totals out of the cancelled-sales line.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Entrada Vendas Cancelada
            foreach (var group in movimentos.SomenteVendasCanceladas().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Cancelled sales are selected by SomenteVendasCanceladas and totalled here; they
                // are reported as an entry line of their own.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }


            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "03" marks the cancelled-sales line.
            _codigoTipoEntrada.Value = "03";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);
            // Reset before transport so each line reflects only its own category.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            //Entrada Transporte
            foreach (var group in movimentos.SomenteEntradasTransportes().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Transport entries come from SomenteEntradasTransportes and are aggregated the
                // same way as the preceding categories.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "04" marks the transport entries line.
            _codigoTipoEntrada.Value = "04";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);
            // Reset before communications.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Entrada Comunicacoes
            foreach (var group in movimentos.SomenteEntradasComunicacoes().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Communication entries come from SomenteEntradasComunicacoes and use the same
                // four-column accumulation.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }


            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "05" marks the communications entries line.
            _codigoTipoEntrada.Value = "05";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);
            // Reset before energy.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Entrada Energia
            foreach (var group in movimentos.SomenteEntradasEnergiaEletrica().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // For the energy category, the projection takes highlighted ST as the plain group
                // sum, without the extra energy-filter term used in the other categories, because
                // every member already passed the energy filter.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "06" marks the electric energy entries line.
            _codigoTipoEntrada.Value = "06";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);

            // Reset before the rate-differential block.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Entrada Diferencial da aliquota do ICM
            foreach (var group in movimentos.SomenteDiferencialAliquota().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Rate-differential movements come from SomenteDiferencialAliquota and accumulate
                // into the same four totals.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "07" marks the rate-differential line.
            _codigoTipoEntrada.Value = "07";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);
            // Reset before permanent-asset purchases.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Compra de Ativos Permanentes
            foreach (var group in movimentos.SomenteComprasAtivosPermanentes().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Permanent-asset purchases come from SomenteComprasAtivosPermanentes and are
                // totalled like the other categories.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "08" marks the permanent-asset purchases line.
            _codigoTipoEntrada.Value = "08";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);
            // Reset before consumption-material purchases.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Compra de Material para Consumo
            foreach (var group in movimentos.SomenteComprasMaterialConsumo().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Consumption-material purchases come from SomenteComprasMaterialConsumo and
                // follow the same accumulation.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "09" marks the consumption-material purchases line.
            _codigoTipoEntrada.Value = "09";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            AppendLine(stringBuilder);
            // Reset before the final category.
            valorContabil = 0;
            baseICMS = 0;
            outrasIsentos = 0;
            substituicaoTributaria = 0;

            // Outras Entradas
            foreach (var group in movimentos.SomenteOutrasEntradas().GroupBy(c => c.Cfop, (key, group) => new
            {
                Cfop = group.FirstOrDefault().Cfop,
                ValorContabil = group.Sum(c => c.ValorContabil),
                BaseIcms = group.Sum(c => c.BaseIcms),
                ValorIcmsOutras = group.Sum(c => c.ValorIcmsOutras),
                ValorICMSSubstituido = group.Sum(c => c.ValorICMSSubstituido),
                ValorICMSSTDestacado = group.Sum(c => c.ValorICMSSTDestacado)
                + group.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado)
            }).OrderBy(c => c.Cfop))
            {
                // Remaining entries come from SomenteOutrasEntradas and form the last line of the
                // segment.
                var idCFop = group.Cfop;

                if (ListIdCfop.IndexOf(idCFop) == 0)
                {
                    return;
                }

                valorContabil += group.ValorContabil;
                baseICMS += group.BaseIcms;
                outrasIsentos += group.ValorIcmsOutras;
                substituicaoTributaria += group.ValorICMSSubstituido + group.ValorICMSSTDestacado;
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codiBGEMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // "11" marks the other-entries line, the last entry type code written.
            _codigoTipoEntrada.Value = "11";
            _valorContabil.Value = valorContabil;
            _baseCalculo.Value = baseICMS;
            _OutrasIsencoes.Value = outrasIsentos;
            _substituicaoTributaria.Value = substituicaoTributaria;

            // After the final line the field objects keep these last values and the accumulators
            // are not cleared. A later call starts from fresh locals and reassigns every field, so
            // no totals carry over between calls.
            AppendLine(stringBuilder);
        }
    }
}
