/*
 * Builds the lines of the record created with base "E" from a period's movements, writing one line
 * per output category. Append reads the establishment and reference date from the injected
 * IDifToStore. For each category it then selects movements with a Somente… filter, groups them by
 * CFOP, skips groups whose CFOP is in a fixed exclusion list, and totals four amounts. Every line
 * reuses one set of field objects that the constructor registers once, so each block overwrites
 * all nine fields before appending. Nine lines are always written in a fixed order, whatever the
 * input holds.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIF.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Each instance holds a single mutable set of field values, and Append rewrites them for every
    /// line it writes, so calls to Append on the same instance must not overlap.
    /// </summary>
    public class SegmentoE : RegistroDifTo, IRegistroMovimentoGia, IRegistroGia
    {
        /// <summary>
        /// Supplies the establishment and reference date, read at each Append call rather than
        /// cached at construction, so changes to the store between calls show up in the next
        /// output.
        /// </summary>
        private readonly IDifToStore _difToStore;

        /// <summary>
        /// The nine field objects are created once per instance and registered in AddFields. Later
        /// code changes only their Value and never replaces the objects, which keeps the registered
        /// references valid.
        /// </summary>
        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly AlphaDifTo _codigoTipoSaida = new AlphaDifTo("CodigoTipoSaida", 2);
        private readonly AlphaDifTo _tipoDomicilioFiscal = new AlphaDifTo("TipoDomicilioFiscal", 1);
        /// <summary>
        /// The remaining numeric fields pass the same two boolean arguments. Only the width and the
        /// last argument differ, which is 0 for the municipality code and 2 for the four monetary
        /// totals.
        /// </summary>
        private readonly NumericoDifTo _codIbgeMunicipio = new NumericoDifTo("CodigoIBGEMunicipio", 7, true, true, 0);
        private readonly NumericoDifTo _valorContabil = new NumericoDifTo("ValorContabil", 14, true, true, 2);
        private readonly NumericoDifTo _baseCalculo = new NumericoDifTo("BaseCalculo", 14, true, true, 2);
        private readonly NumericoDifTo _OutrasIsencoes = new NumericoDifTo("OutrasIsencoes", 14, true, true, 2);
        private readonly NumericoDifTo _substituicaoTributaria = new NumericoDifTo("SubstituicaoTributaria", 14, true, true, 2);

        /// <summary>
        /// Passes "E" to the base record and then registers the fields. The store is assigned
        /// first, although AddFields does not read it.
        /// </summary>
        public SegmentoE(IDifToStore difToStore) : base("E")
        {
            _difToStore = difToStore;
            AddFields();
        }

        /// <summary>
        /// The order of these AddField calls fixes the order in which fields are registered with
        /// the base record. The assignments in Append name each field directly, so they do not
        /// depend on this order.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_codigoTipoSaida);
            AddField(_tipoDomicilioFiscal);
            AddField(_codIbgeMunicipio);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_OutrasIsencoes);
            AddField(_substituicaoTributaria);
            
        }

        /// <summary>
        /// Writes nine lines to stringBuilder, coded 01 to 08 and then 10. Each block follows the
        /// same steps: filter, group by CFOP, skip excluded CFOPs, sum four amounts, set all nine
        /// fields, then append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _difToStore.Entidade;
            // The establishment is read once and reused for every line, so the inscricao estadual
            // and municipality code are identical across all nine lines written by one call.
            var estabelecimento = _difToStore.Estabelecimento;

            //Verificar se a EC esta habilitada para gerar DIFTO no TO
            List<string> ecBlacklist = new List<string>
            {
                "5131", "5213", "5412", "5413", "5414", "5451", "5504", "5505", "5552", "5554", "5555", "5557",
                "5601", "5602", "5603", "5605", "5606", "5663", "5664", "5665", "5666", "6131", "6213", "6413",
                "6414", "6504", "6505", "6555", "6557", "6663", "6665", "6666"
            };

            //SAIDAS
            var valorDescontosNormal = 0m;
            // All four accumulators start at 0m. A category with no selected movements, or with
            // only excluded CFOPs, still writes a line whose totals are zero.
            var baseCalculoDescontos = 0m;
            var outrasIsentasNormal = 0m;
            var ICMSSubstCtoNormal = 0m;
            
            // Groups are ordered by CFOP, but only sums are taken, so the order does not affect
            // the totals. The result equals the sum over every selected movement whose CFOP is not
            // in ecBlacklist. The check is an exact string match against the 32 entries, so a CFOP
            // stored in another form would not be excluded.
            foreach (var grupoMovimentos in movimentos.SomenteVendas().GroupBy(c => c.Cfop).OrderBy(c=>c.FirstOrDefault().Cfop))
            {
                // A group produced by GroupBy always has at least one element, so FirstOrDefault
                // returns a movement here, and its Cfop equals the group key.
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;
                
                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                // Example: sales movements with CFOP 5102 worth 100 and 50, plus one with CFOP
                // 5131 worth 30, give valorDescontosNormal = 150. The whole 5131 group is skipped
                // before any sum is taken.
                valorDescontosNormal += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoDescontos += grupoMovimentos.Sum(c => c.BaseIcms);
                // Outras and isentas are added into a single total. A movement with
                // ValorIcmsOutras 10 and ValorIcsmIsentas 5 adds 15. Decimal addition throws
                // OverflowException if a running total leaves the decimal range.
                outrasIsentasNormal += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                // Only ValorICMSSTDestacado feeds the substitution field; no other ICMS amount of
                // the movement is added here.
                ICMSSubstCtoNormal += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }
            // All nine fields are set before each AppendLine, including those whose values never
            // change between blocks. This keeps each line independent of the order of the blocks.
            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            // The domicile type is "A" on every line this method writes.
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // The code "01" marks the totals built from SomenteVendas. Each later block sets its
            // own code before appending, so no line carries an earlier code.
            _codigoTipoSaida.Value = "01";
            _valorContabil.Value = valorDescontosNormal;
            _baseCalculo.Value = baseCalculoDescontos;
            _OutrasIsencoes.Value = outrasIsentasNormal;
            _substituicaoTributaria.Value = ICMSSubstCtoNormal;
            // AppendLine uses the field values as they stand at this call, so it must come after
            // all nine assignments above. Moving it earlier would write values left over from the
            // previous line.
            this.AppendLine(stringBuilder);

            //Outras Saidas
            var valorDescontosTrans = 0m;
            var baseCalculoTrans = 0m;
            var outrasIsentasTrans = 0m;
            var ICMSSubstCtoTrans = 0m;

            // Each category filters the full movimentos list on its own and has its own
            // accumulators, so no total from one line is carried into another.
            foreach (var grupoMovimentos in movimentos.SomenteTransferenciasSaidas().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                valorDescontosTrans += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoTrans += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasTrans += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoTrans += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            // These are the same nine assignments as for the sales line; only the code "02" and
            // the transfer totals differ.
            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _codigoTipoSaida.Value = "02";
            _valorContabil.Value = valorDescontosTrans;
            _baseCalculo.Value = baseCalculoTrans;
            _OutrasIsencoes.Value = outrasIsentasTrans;
            _substituicaoTributaria.Value = ICMSSubstCtoTrans;
            this.AppendLine(stringBuilder);

            //Compras Canceladas
            var valorDescontosCan = 0m;
            var baseCalculoCan = 0m;
            var outrasIsentasCan = 0m;
            var ICMSSubstCtoCan = 0m;

            // Cancelled purchases pass through the same exclusion list as the other categories,
            // and their line is coded "03".
            foreach (var grupoMovimentos in movimentos.SomenteComprasCanceladas().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;
                
                valorDescontosCan += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoCan += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasCan += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoCan += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _codigoTipoSaida.Value = "03";
            _valorContabil.Value = valorDescontosCan;
            _baseCalculo.Value = baseCalculoCan;
            _OutrasIsencoes.Value = outrasIsentasCan;
            _substituicaoTributaria.Value = ICMSSubstCtoCan;
            this.AppendLine(stringBuilder);

            //Energia Eletrica Saida
            var valorDescontosEnrg = 0m;
            var baseCalculoEnrg = 0m;
            var outrasIsentasEnrg = 0m;
            var ICMSSubstCtoEnrg = 0m;

            // The electricity, communication, transport, fixed asset and consumption blocks below
            // repeat this pattern without change. Each uses its own Somente filter and its own
            // code, from 04 to 08.
            foreach (var grupoMovimentos in movimentos.SomenteSaidasEnergiaEletrica().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                valorDescontosEnrg += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoEnrg += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasEnrg += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoEnrg += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _codigoTipoSaida.Value = "04";
            _valorContabil.Value = valorDescontosEnrg;
            _baseCalculo.Value = baseCalculoEnrg;
            _OutrasIsencoes.Value = outrasIsentasEnrg;
            _substituicaoTributaria.Value = ICMSSubstCtoEnrg;
            this.AppendLine(stringBuilder);

            //Servico de Comunicacao
            var valorServicosSaidas = 0m;
            var baseCalculoServicosSaidas = 0m;
            var outrasIsentasServicosSaidas = 0m;
            var ICMSSubstCtoServicosSaidas = 0m;

            // The communication totals come only from SomenteSaidaComunicacoes and are written
            // with code "05".
            foreach (var grupoMovimentos in movimentos.SomenteSaidaComunicacoes().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                valorServicosSaidas += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoServicosSaidas += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasServicosSaidas += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoServicosSaidas += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _codigoTipoSaida.Value = "05";
            _valorContabil.Value = valorServicosSaidas;
            _baseCalculo.Value = baseCalculoServicosSaidas;
            _OutrasIsencoes.Value = outrasIsentasServicosSaidas;
            _substituicaoTributaria.Value = ICMSSubstCtoServicosSaidas;
            this.AppendLine(stringBuilder);

            //Servico de Transporte
            var valorServicosTransporteSaidas = 0m;
            var baseCalculoServicosTransporteSaidas = 0m;
            var outrasIsentasServicosTransporteSaidas = 0m;
            var ICMSSubstCtoServicosTransporteSaidas = 0m;

            // The transport totals come only from SomenteSaidaSTransportes and are written with
            // code "06".
            foreach (var grupoMovimentos in movimentos.SomenteSaidaSTransportes().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                valorServicosTransporteSaidas += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoServicosTransporteSaidas += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasServicosTransporteSaidas += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoServicosTransporteSaidas += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _codigoTipoSaida.Value = "06";
            _valorContabil.Value = valorServicosTransporteSaidas;
            _baseCalculo.Value = baseCalculoServicosTransporteSaidas;
            _OutrasIsencoes.Value = outrasIsentasServicosTransporteSaidas;
            _substituicaoTributaria.Value = ICMSSubstCtoServicosTransporteSaidas;
            this.AppendLine(stringBuilder);

            //Servico de Emissao de Ativos
            var valorServicosAtivoPermanenteSaidas = 0m;
            var baseCalculoServicosAtivoPermanenteSaidas = 0m;
            var outrasIsentasServicosAtivoPermanenteSaidas = 0m;
            var ICMSSubstCtoServicosAtivoPermanenteSaidas = 0m;

            // The fixed asset totals come only from SomenteSaidaAtivoPermanente and are written
            // with code "07".
            foreach (var grupoMovimentos in movimentos.SomenteSaidaAtivoPermanente().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                valorServicosAtivoPermanenteSaidas += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoServicosAtivoPermanenteSaidas += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasServicosAtivoPermanenteSaidas += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoServicosAtivoPermanenteSaidas += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _codigoTipoSaida.Value = "07";
            _valorContabil.Value = valorServicosAtivoPermanenteSaidas;
            _baseCalculo.Value = baseCalculoServicosAtivoPermanenteSaidas;
            _OutrasIsencoes.Value = outrasIsentasServicosAtivoPermanenteSaidas;
            _substituicaoTributaria.Value = ICMSSubstCtoServicosAtivoPermanenteSaidas;
            this.AppendLine(stringBuilder);

            //Servico de Emissao de Material para Consumo
            var valorServicosConsumoSaidas = 0m;
            var baseCalculoServicosConsumoSaidas = 0m;
            var outrasIsentasServicosConsumoSaidas = 0m;
            var ICMSSubstCtoServicosConsumoSaidas = 0m;

            // The consumption material totals come only from SomenteSaidaMaterialConsumo and are
            // written with code "08".
            foreach (var grupoMovimentos in movimentos.SomenteSaidaMaterialConsumo().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                valorServicosConsumoSaidas += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoServicosConsumoSaidas += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasServicosConsumoSaidas += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoServicosConsumoSaidas += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _codigoTipoSaida.Value = "08";
            _valorContabil.Value = valorServicosConsumoSaidas;
            _baseCalculo.Value = baseCalculoServicosConsumoSaidas;
            _OutrasIsencoes.Value = outrasIsentasServicosConsumoSaidas;
            _substituicaoTributaria.Value = ICMSSubstCtoServicosConsumoSaidas;
            this.AppendLine(stringBuilder);

            //Outras Saídas CFOP 6949 a 6999
            var valorOutrasSaidas = 0m;
            var baseCalculoOutrasSaidas = 0m;
            var outrasIsentasOutrasSaidas = 0m;
            var ICMSSubstCtoOutrasSaidas = 0m;

            // This final category selects movements with SomenteOutrasSaidas, and its groups pass
            // the same exclusion check as every other block.
            foreach (var grupoMovimentos in movimentos.SomenteOutrasSaidas().GroupBy(c => c.Cfop).OrderBy(c => c.FirstOrDefault().Cfop))
            {
                var cfop = grupoMovimentos.FirstOrDefault().Cfop;

                //Filtra somente as CFOP que tem EC habilitada no TO
                if (ecBlacklist.Contains(cfop))
                    continue;

                valorOutrasSaidas += grupoMovimentos.Sum(c => c.ValorContabil);
                baseCalculoOutrasSaidas += grupoMovimentos.Sum(c => c.BaseIcms);
                outrasIsentasOutrasSaidas += (grupoMovimentos.Sum(c => c.ValorIcmsOutras) + grupoMovimentos.Sum(c => c.ValorIcsmIsentas));
                ICMSSubstCtoOutrasSaidas += grupoMovimentos.Sum(c => c.ValorICMSSTDestacado);
            }

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            // Code "10" tags the last line written by this method.
            _codigoTipoSaida.Value = "10";
            _valorContabil.Value = valorOutrasSaidas;
            _baseCalculo.Value = baseCalculoOutrasSaidas;
            _OutrasIsencoes.Value = outrasIsentasOutrasSaidas;
            _substituicaoTributaria.Value = ICMSSubstCtoOutrasSaidas;
            // After this call the fields keep the values of the "10" line until the next Append
            // overwrites them.
            this.AppendLine(stringBuilder);
        }
    }
}
