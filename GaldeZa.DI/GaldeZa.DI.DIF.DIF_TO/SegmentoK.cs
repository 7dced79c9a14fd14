/*
 * Writes the K segment of a DIF file. Append keeps only the other-entry and other-exit movements,
 * groups each set by CFOP, and emits one line per CFOP with the establishment's state
 * registration, the reference period and the summed values. All entry lines (E) come before all
 * exit lines (S), and each set is in ascending CFOP order. The ten fields are created once and
 * registered in the constructor; Append overwrites their Values and calls AppendLine for each
 * group, so the same field objects carry every line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIF.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>
    /// Outras Entradas/Saídas
    /// </summary>
    public class SegmentoK : RegistroDifTo, IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the establishment, its registration and the reference period for every line.
        /// </summary>
        private readonly IDifToStore _difToStore;
        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly AlphaDifTo _tipoEntradaSaida = new AlphaDifTo("TipoEntradaSaida", 1);
        private readonly AlphaDifTo _cfop = new AlphaDifTo("CFOP", 4);
        private readonly AlphaDifTo _tipoDomicilioFiscal = new AlphaDifTo("TipoDomicilioFiscal", 1);
        private readonly NumericoDifTo _codIbgeMunicipio = new NumericoDifTo("CodigoIBGEMunicipio", 7, true, true, 0);
        private readonly NumericoDifTo _valorContabil = new NumericoDifTo("ValorContabil", 14, true, true, 2);
        private readonly NumericoDifTo _baseCalculo = new NumericoDifTo("BaseCalculo", 14, true, true, 2);
        private readonly NumericoDifTo _OutrasIsencoes = new NumericoDifTo("OutrasIsencoes", 14, true, true, 2);
        private readonly NumericoDifTo _substituicaoTributaria = new NumericoDifTo("SubstituicaoTributaria", 14, true, true, 2);

        public SegmentoK(IDifToStore difToStore) : base("K")
        {
            _difToStore = difToStore;
            AddFields();
        }

        /// <summary>
        /// Registration order is the sequence in which the fields reach the base class.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_tipoEntradaSaida);
            AddField(_cfop);
            AddField(_tipoDomicilioFiscal);
            AddField(_codIbgeMunicipio);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_OutrasIsencoes);
            AddField(_substituicaoTributaria);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping on an anonymous type compares Cfop by value, so movements that share a CFOP
            // collapse into one group; an empty list yields no lines.
            var notas = movimentos.SomenteOutrasEntradasDIFTO().GroupBy(c => new { c.Cfop }).ToList();
            var notasS = movimentos.SomenteOutrasSaidasDIFTO().GroupBy(c => new { c.Cfop }).ToList();
            var dif = _difToStore.Entidade;
            Estabelecimento estabelecimento = _difToStore.Estabelecimento;

            foreach (var ne in notas.OrderBy(c => c.Key.Cfop))
            {
                _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
                _peridoReferencia.Value = _difToStore.DataReferencia;
                _tipoDomicilioFiscal.Value = "A";
                _tipoEntradaSaida.Value = "E";
                _cfop.Value = ne.Key.Cfop;
                _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
                // Totals are per group: two entries sharing a CFOP with ValorContabil 100.00 and
                // 50.00 give a single line with 150.00, and the other three sums work the same
                // way.
                _valorContabil.Value = ne.Sum(c => c.ValorContabil);
                _baseCalculo.Value = ne.Sum(c => c.BaseIcms);
                _OutrasIsencoes.Value = ne.Sum(c => c.ValorIcmsOutras);
                _substituicaoTributaria.Value = ne.Sum(c => c.ValorICMSSubstituido);

                // AppendLine must run before the next iteration, because the following group
                // overwrites these same field values.
                AppendLine(stringBuilder);
            }

            // Exit groups repeat the entry logic with type S, after every entry line has been
            // written.
            foreach (var ne in notasS.OrderBy(c => c.Key.Cfop))
            {
                _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols(); ;
                _peridoReferencia.Value = _difToStore.DataReferencia;
                _tipoDomicilioFiscal.Value = "A";
                _tipoEntradaSaida.Value = "S";
                _cfop.Value = ne.Key.Cfop;
                _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
                _valorContabil.Value = ne.Sum(c => c.ValorContabil);
                _baseCalculo.Value = ne.Sum(c => c.BaseIcms);
                _OutrasIsencoes.Value = ne.Sum(c => c.ValorIcmsOutras);
                _substituicaoTributaria.Value = ne.Sum(c => c.ValorICMSSubstituido);

                AppendLine(stringBuilder);
            }
        }
    }
}
