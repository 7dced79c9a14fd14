/*
 * Builds F record lines from exit movements. Append sets the establishment fields once, then
 * groups the exits by the code that EstadoDifToRepositorio gives for each movement's Estado, in
 * ascending order. Within each group it splits the movements into contribuinte and não
 * contribuinte subsets to fill separate contábil and base fields, then writes one line per group.
 * The field objects are shared instance state that each pass of the loop overwrites before
 * AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.DIF.Builders;
using GaldeZa.DI.DIF.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;
using static GaldeZa.DI.GIA.GiaSP.GIA_SP;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class SegmentoF : RegistroDifTo, IRegistroMovimentoGia
    {
        private readonly IDifToStore _difToStore;
        private readonly AlphaDifTo _inscricaoEstadual = new("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new("MesEAno", false, "yyyy");
        private readonly AlphaDifTo _CodigoUF = new("CodigoUF", 2);
        private readonly NumericoDifTo _codIbgeMunicipio = new("CodigoIBGEMunicipio", 7, true, true, default(int));
        private readonly AlphaDifTo _tipoDomicilioFiscal = new("TipoDomicilioFiscal", 1);
        private readonly NumericoDifTo _valorContabilContribuinte = new("ValorContabilContribuinte", 14, true, true, 2);
        private readonly NumericoDifTo _valorContabilNaoContribuinte = new("ValorContabilNaoContribuinte", 14, true, true, 2);
        private readonly NumericoDifTo _baseCalculoContribuinte = new("BaseCalculoContribuinte", 14, true, true, 2);
        private readonly NumericoDifTo _baseCalculoNaoContribuinte = new("BaseCalculoNaoContribuinte", 14, true, true, 2);
        private readonly NumericoDifTo _outrasIsencoes = new("OutrasIsencoes", 14, true, true, 2);
        private readonly NumericoDifTo _substituicaoTributaria = new("SubstituicaoTributaria", 14, true, true, 2);
        private readonly NumericoDifTo _icmsSubstituicaoTributaria = new("IcmsSubstituicaoTributaria", 14, true, true, 2);

        /// <summary>
        /// Static, so one repository instance serves every SegmentoF.
        /// </summary>
        private readonly static EstadoDifToRepositorio EstadoDifRepositorio = new EstadoDifToRepositorio();

        public SegmentoF(IDifToStore difToStore) : base("F")
        {
            _difToStore = difToStore;
            AddFields();
        }

        /// <summary>
        /// Registers the fields in this order. The fiscal domicile type comes before the
        /// municipality code, unlike the declarations.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_CodigoUF);
            AddField(_tipoDomicilioFiscal);
            AddField(_codIbgeMunicipio);
            AddField(_valorContabilContribuinte);
            AddField(_valorContabilNaoContribuinte);
            AddField(_baseCalculoContribuinte);
            AddField(_baseCalculoNaoContribuinte);
            AddField(_outrasIsencoes);
            AddField(_substituicaoTributaria);
            AddField(_icmsSubstituicaoTributaria);
        }

        /// <summary>
        /// The single-argument overload always throws. Callers must pass the movements to the
        /// overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _difToStore.Entidade;
            var estabelecimento = _difToStore.Estabelecimento;

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";

            // Only exits are grouped. Unlike SegmentoD, no group is dropped by municipality code.
            var resultados = movimentos.SomenteSaidas().GroupBy(c => new { codigoEstadoDif = EstadoDifRepositorio.GetBySigla(c.Estado).Codigo })
                .OrderBy(c => c.Key.codigoEstadoDif)
                .ToList();

            foreach (var resultado in resultados)
            {
                // An empty group returns from the method and skips every group after it.
                if (resultado.IsEmpty())
                    return;

                // Each subset is materialised once with ToList and then summed several times
                // below.
                var contribuinte = resultado.SomenteContribuintes().ToList();
                var naoContribuinte = resultado.SomenteNaoContribuintes().ToList();
                var valorContabilContribuinte = contribuinte.Sum(c => c.ValorContabil);

                _CodigoUF.Value = resultado.Key.codigoEstadoDif;
                // Every line carries the establishment's municipality, whatever the movements
                // hold.
                _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
                _valorContabilContribuinte.Value = valorContabilContribuinte;
                _valorContabilNaoContribuinte.Value = naoContribuinte.Sum(c => c.ValorContabil);
                _baseCalculoContribuinte.Value = contribuinte.Sum(c => c.BaseIcms);
                _baseCalculoNaoContribuinte.Value = naoContribuinte.Sum(c => c.BaseIcms);
                // Other and exempt amounts are summed over the whole group, with contribuintes and
                // não contribuintes taken together.
                _outrasIsencoes.Value = resultado.Sum(c => c.ValorIcmsOutras) + resultado.Sum(c => c.ValorIcsmIsentas);
                // The filter is a substring test on CstIcms. For example, a CST of "010" counts
                // here, "060" counts only in the next field, and a CST containing neither text
                // adds to neither field.
                _substituicaoTributaria.Value = resultado.Where(c => c.CstIcms.Contains("10")).Sum(c => c.ValorICMSSTDestacado);
                _icmsSubstituicaoTributaria.Value = resultado.Where(c => c.CstIcms.Contains("60")).Sum(c => c.ValorICMSSTDestacado);

                // Writes the line with the values just set. The next group then overwrites them.
                AppendLine(stringBuilder);
            }
        }
    }
}
