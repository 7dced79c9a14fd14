/*
 * Builds the G record lines of the DIF. It only writes lines when the entity's CNAE is in a fixed
 * list. Append writes one line per municipality of state "TO", holding that municipality's
 * internal outflow and inflow totals. It then writes one closing line that sums interstate
 * movements from other states under origin code 9999999. All lines share field objects registered
 * with the base record in the constructor. Append sets their values and calls AppendLine once per
 * line, so any field not reassigned carries over to the next line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIF.Campos;
using TaxOne.Tipos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using System;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class SegmentoG : RegistroDifTo, GaldeZa.DI.GIA.GiaSP.IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the entity, establishment, reference date and movements; Append reads it on
        /// each call.
        /// </summary>
        private readonly IDifToStore _difToStore;
        /// <summary>
        /// Field objects are reused across lines: each AppendLine writes their current values, so a
        /// field left unchanged repeats the previous line's value.
        /// </summary>
        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly NumericoDifTo _codIbgeMunicipioOrigem = new NumericoDifTo("CodigoIBGEMunicipioOrigem", 7, true, true, 0);
        private readonly AlphaDifTo _tipoDomicilioFiscal = new AlphaDifTo("TipoDomicilioFiscal", 1);
        private readonly NumericoDifTo _codIbgeMunicipio = new NumericoDifTo("CodigoIBGEMunicipio", 7, true, true, 0);
        private readonly NumericoDifTo _saidasEouPrestacoes = new NumericoDifTo("SaidasEouPrestacoes", 14, true, true, 2);
        private readonly NumericoDifTo _entradasEouAquisicoes = new NumericoDifTo("EntradasEouAquisicoes", 14, true, true, 2);
        private static readonly EstadoDifToRepositorio EstadoDifRepositorio = new EstadoDifToRepositorio();
        private static readonly string[] ModelosSegmentoM = new[] { "01", "04", "55" };

        /// <summary>
        /// CNAE codes as bare seven-digit strings; a CNAE matches only after DeveGerarSegmentoG
        /// strips every non-digit from it, so entries here must carry no punctuation.
        /// </summary>
        private static readonly HashSet<string> CnaesObrigatoriosSegmentoG = new HashSet<string>
        {
            "1011201", "1012101", "1012103", "1020101", "1041400", "1042200", "1043100",
            "1051100", "1052000", "1053800", "1061901", "1062700", "1063500", "1064300",
            "1065101", "1065102", "1065103", "1066000", "1069400", "1071600", "1072401",
            "1081301", "1081302", "1091101", "1091102", "1092900", "1093701", "1093702",
            "1094500", "1095300", "1096100", "1099601", "1099602", "1099603", "1099604",
            "1099605", "1099606", "1099607", "1099699", "1931400", "1932200", "2013401",
            "2013402", "2229301", "3511501", "3512300", "3513100", "3514000", "3520401",
            "3520402", "3600601", "4622200", "4623101", "4623102", "4623103", "4623106",
            "4623199", "4631100", "4632001", "4632002", "4632003", "4633801", "4633802",
            "4634601", "4634602", "4634603", "4634699", "4635401", "4635402", "4635403",
            "4635499", "4636201", "4636202", "4637101", "4637102", "4637103", "4637104",
            "4637105", "4637106", "4637107", "4637199", "4639701", "4639702", "4641901",
            "4641902", "4641903", "4642701", "4642702", "4643501", "4643502", "4644301",
            "4644302", "4645101", "4645102", "4645103", "4646001", "4646002", "4647801",
            "4647802", "4649401", "4649402", "4649403", "4649404", "4649405", "4649406",
            "4649407", "4649408", "4649409", "4649410", "4649499", "4651601", "4651602",
            "4652400", "4661300", "4662100", "4663000", "4664800", "4665600", "4669901",
            "4669999", "4671100", "4672900", "4673700", "4674500", "4679601", "4679602",
            "4679603", "4679604", "4679699", "4683400", "4684201", "4684202", "4684299",
            "4685100", "4686901", "4686902", "4687701", "4687702", "4687703", "4689301",
            "4689302", "4689399", "4691500", "4692300", "4693100", "4911600", "4912401",
            "4912402", "4912403", "4921302", "4922101", "4922102", "4922103", "4929901",
            "4929902", "4929904", "4930202", "4930203", "4930204", "5021402", "5022002",
            "5091202", "5111100", "5112901", "5112999", "5120000", "5310501", "5310502",
            "5320201", "5320202", "5822101", "5822102", "6110801", "6110803", "6110899",
            "6120501", "6120502", "6120599", "6130200", "6141800", "6142600", "6143400",
            "6190601", "6190602", "6190699"
        };

        public SegmentoG(IDifToStore difToStore) : base("G")
        {
            _difToStore = difToStore;

            AddFields();
        }

        /// <summary>
        /// Fields are handed to the base record in this sequence; changing the order changes what
        /// the base record receives for each line.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_codIbgeMunicipioOrigem);
            AddField(_tipoDomicilioFiscal);
            AddField(_codIbgeMunicipio);
            AddField(_saidasEouPrestacoes);
            AddField(_entradasEouAquisicoes);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            Entidade entidade = _difToStore.Entidade;
            Estabelecimento estabelecimento = _difToStore.Estabelecimento;
            // Header values are assigned before the CNAE check, so they are set even when no line
            // is written.
            _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A"; //Normal/ativo
            decimal entradasInterestaduaisEmOutroEstado = 0.0M;
            decimal saidasInterestaduaisEmOutroEstado = 0.0M;

            // Entities whose CNAE is null, blank or not listed get no G lines at all, not even the
            // closing line.
            if (!DeveGerarSegmentoG(entidade.CnaeId))
                return;

            // Movements in state "TO" are grouped by municipality code and ordered by that code,
            // giving one line per municipality in ascending code order.
            var lisMovimentosTO = movimentos.Where(c => c.Estado == "TO").GroupBy(c => c.CodigoIbgeMunicipio).OrderBy(c => c.FirstOrDefault().CodigoIbgeMunicipio);

            foreach (var movimentosDoMunicipio in lisMovimentosTO)
            {
                if (movimentosDoMunicipio.IsEmpty())
                    return;

                _codIbgeMunicipioOrigem.Value = movimentosDoMunicipio.FirstOrDefault().CodigoIbgeMunicipio;
                // Outflows sum only internal outflows and inflows only internal inflows. For
                // example, outflows of 100.00 and 50.50 in one municipality write 150.50, and a
                // municipality with only inflows writes 0 outflows because the sum of nothing is
                // zero.
                _saidasEouPrestacoes.Value = movimentosDoMunicipio.SomenteSaidasInternas().Sum(c => c.ValorContabil);
                _entradasEouAquisicoes.Value = movimentosDoMunicipio.SomenteEntradasInternas().Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }

            // Movements from other states are grouped by municipality, but no line is written per
            // group; the loop only adds each group's interstate totals into the two accumulators.
            var lisMovimentosForaTO = movimentos.Where(c => c.Estado != "TO").GroupBy(c => c.CodigoIbgeMunicipio);

            foreach (var movimentosDoMunicipio in lisMovimentosForaTO)
            {
                if (movimentosDoMunicipio.IsEmpty())
                    return;
                entradasInterestaduaisEmOutroEstado += movimentosDoMunicipio
                        .SomenteEntradasInterestaduais()
                        .Where(c => c.Estado != "TO")
                        .Sum(c => c.ValorContabil); //Campo Entradas e/ou aquisições interestaduais (em outras Unidades da Federação)
                saidasInterestaduaisEmOutroEstado += movimentosDoMunicipio
                        .SomenteSaidasInterestaduais()
                        .Where(c => c.Estado != "TO")
                        .Sum(c => c.ValorContabil); //Campo Saída e/ou prestação interestaduais (em outras Unidades da Federação)
            }

            //Deve gerar apenas um campo
            _codIbgeMunicipioOrigem.Value = "9999999";
            // The closing line takes the accumulated totals. For example, interstate inflows of
            // 200.00 in one outside municipality and 300.00 in another give 500.00 here.
            _entradasEouAquisicoes.Value = entradasInterestaduaisEmOutroEstado;
            _saidasEouPrestacoes.Value = saidasInterestaduaisEmOutroEstado;

            // Reached when neither loop returned early; this closing line is written even when
            // both totals are zero.
            AppendLine(stringBuilder);
        }

        private static bool DeveGerarSegmentoG (string cnae)
        {
            if (string.IsNullOrWhiteSpace(cnae)) return false;
            // Digits are kept and everything else is dropped, so "1011-2/01" becomes "1011201",
            // which is in the set.
            string cnaeCodigo = new string(cnae.Where(char.IsDigit).ToArray());
            return CnaesObrigatoriosSegmentoG.Contains(cnaeCodigo);
        }

        private IEnumerable<Movimento> ObterModelosSegmentoM()
        {
            return _difToStore.Movimentos.SomenteInternas().SomenteModelos(ModelosSegmentoM);
        }
    }
}
