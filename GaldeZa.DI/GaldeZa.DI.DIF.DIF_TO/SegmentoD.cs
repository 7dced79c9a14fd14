/*
 * Builds D record lines from entry movements. Append sets the establishment fields once, then
 * groups the entries by the code that EstadoDifToRepositorio gives for each movement's Estado. It
 * writes one line per group, in ascending code order. The field objects are instance state reused
 * for every line, so each pass of the loop overwrites the per-group values before AppendLine
 * writes them.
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

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class SegmentoD : RegistroDifTo, IRegistroMovimentoGia
    {
        private readonly IDifToStore _difToStore;
        private readonly AlphaDifTo _inscricaoEstadual = new("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new("MesEAno", false, "yyyy");
        private readonly AlphaDifTo _CodigoUF = new("CodigoUF", 2);
        private readonly NumericoDifTo _codIbgeMunicipio = new("CodigoIBGEMunicipio", 7, true, true, default(int));
        private readonly AlphaDifTo _tipoDomicilioFiscal = new("TipoDomicilioFiscal", 1);
        private readonly NumericoDifTo _valorContabil = new("ValorContabil", 14, true, true, 2);
        private readonly NumericoDifTo _baseCalculo = new("BaseCalculo", 14, true, true, 2);
        private readonly NumericoDifTo _outrasIsencoes = new("OutrasIsencoes", 14, true, true, 2);
        private readonly NumericoDifTo _petroleoEnergia = new("PetroleoEnergia", 14, true, true, 2);
        private readonly NumericoDifTo _outrosProdutos = new("OutrosProdutos", 14, true, true, 2);
        private readonly NumericoDifTo _substituicaoTributaria = new("SubstituicaoTributaria", 14, true, true, 2);

        /// <summary>
        /// Static, so one repository instance serves every SegmentoD.
        /// </summary>
        private readonly static EstadoDifToRepositorio EstadoDifRepositorio = new EstadoDifToRepositorio();

        public SegmentoD(IDifToStore difToStore) : base("D")
        {
            _difToStore = difToStore;
            AddFields();
        }

        /// <summary>
        /// Registers the fields in this order. The fiscal domicile type is registered before the
        /// municipality code, which differs from the declaration order above, so moving these calls
        /// changes the registration sequence.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_CodigoUF);
            AddField(_tipoDomicilioFiscal);
            AddField(_codIbgeMunicipio);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_outrasIsencoes);
            AddField(_petroleoEnergia);
            AddField(_outrosProdutos);
            AddField(_substituicaoTributaria);
        }

        /// <summary>
        /// The single-argument overload always throws. Lines come only from the overload that takes
        /// the movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _difToStore.Entidade;
            var estabelecimento = _difToStore.Estabelecimento;

            // These three values are the same for every group, so they are set once before the
            // loop.
            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            _tipoDomicilioFiscal.Value = "A";

            // Only entries are grouped. After sorting, a group is dropped when its first
            // movement's CodigoIbgeMunicipio is seven zeros, so the first element decides for the
            // whole group.
            var resultados = movimentos.SomenteEntradas().GroupBy(c => new { codigoEstadoDif = EstadoDifRepositorio.GetBySigla(c.Estado).Codigo })
                .OrderBy(c => c.Key.codigoEstadoDif)
                .ToList().Where(c => c.FirstOrDefault().CodigoIbgeMunicipio != "0000000");

            foreach (var resultado in resultados)
            {
                // An empty group returns from the method, so no later group is written.
                if (resultado.IsEmpty())
                    return;

                _CodigoUF.Value = resultado.Key.codigoEstadoDif;
                // The municipality written comes from the establishment, not from the grouped
                // movements.
                _codIbgeMunicipio.Value = estabelecimento.CodigoMunicipio.ToString();
                _baseCalculo.Value = resultado.Sum(c => c.BaseIcms);
                _outrasIsencoes.Value = resultado.Sum(c => c.ValorIcsmIsentas) + resultado.Sum(c => c.ValorIcmsOutras);
                // The contábil total minus base, substituted ICMS, highlighted ST, exempt and
                // other amounts, passed through PositivoOuZero. For example, 1000 − 600 − 50 − 30
                // − 100 − 50 gives 170.
                _outrosProdutos.Value = (resultado.Sum(c => c.ValorContabil) - resultado.Sum(c => c.BaseIcms) - resultado.Sum(c => c.ValorICMSSubstituido) - resultado.Sum(c => c.ValorICMSSTDestacado) - resultado.Sum(c => c.ValorIcsmIsentas) - resultado.Sum(c => c.ValorIcmsOutras)).PositivoOuZero();
                _petroleoEnergia.Value = resultado.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado);
                // Highlighted ST is split into two fields. The electric-energy entries go to
                // petroleoEnergia above, and the rest go here, so the two add up to the group's
                // total highlighted ST.
                _substituicaoTributaria.Value = resultado.Sum(c => c.ValorICMSSTDestacado) - resultado.SomenteEntradasEnergiaEletrica().Sum(c => c.ValorICMSSTDestacado);
                _valorContabil.Value = resultado.Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }
        }

    }
}
