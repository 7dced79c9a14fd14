/*
 * Builds record type 30, the entry totals for the DMA-BA. Append first returns without output when
 * the taxpayer is flagged SemObrigacao. Otherwise it takes the entry movements chosen by
 * CfopsDma.ObterMovimentosEntrada and sums three ICMS amounts: base, exempt/non-taxed and other.
 * It then writes two lines carrying the same totals. The first line uses the establishment's
 * municipality code and the second uses the fixed code "99994".
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo30_Cs_Dma_Entradas : RegistroDmaBaWithDefaults
    {
        private readonly AlphaDmaBa _status = new AlphaDmaBa("STATUS", 1);
        private readonly NumericoCodigoIdentificacaoDmaBa _codigoMunicipio = new NumericoCodigoIdentificacaoDmaBa("COD_MUNICIPIO", 5, true);
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BASE_CALCULO", 12);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12);
        private readonly NumericoZeroEsquerda _valorIcmsOutras = new NumericoZeroEsquerda("VL_ICMS_OUTRAS", 12);

        public Tipo30_Cs_Dma_Entradas() : base("30")
        {
            AddFields();

            // The status is set once in the constructor and never reassigned, so every line
            // written by this record is marked "E".
            _status.Value = "E";
        }

        private void AddFields()
        {
            AddField<AlphaDmaBa>(_status);
            AddField<NumericoCodigoIdentificacaoDmaBa>(_codigoMunicipio);
            AddField<NumericoZeroEsquerda>(_valorIcmsBaseCalculo);
            AddField<NumericoZeroEsquerda>(_valorIcmsIsentasNaoTribt);
            AddField<NumericoZeroEsquerda>(_valorIcmsOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // When the taxpayer has no filing obligation, no line is written at all.
            if (ParametroDmaBa.InformacoesContribuinte == Settings.ObrigacaoPreenchimentoDmaEnum.SemObrigacao)
                return;

            var movimentos = CfopsDma.ObterMovimentosEntrada(ParametroDmaBa.Movimentos);

            // Sum over an empty selection yields 0. When there are no entry movements, both lines
            // are still written with zero totals.
            var valorIcmsBaseCalculo = movimentos.Sum(x => x.BaseIcms);
            var valorIcmsIsentasNaoTribt = movimentos.Sum(x => x.ValorIcsmIsentas);
            var valorIcmsOutras = movimentos.Sum(x => x.ValorIcmsOutras);

            _codigoMunicipio.Value = DmaHelper.GetMuncipioCode(ParametroDmaBa.Estabelecimento.CodigoMunicipio);
            _valorIcmsBaseCalculo.Value = valorIcmsBaseCalculo;
            _valorIcmsIsentasNaoTribt.Value = valorIcmsIsentasNaoTribt;
            _valorIcmsOutras.Value = valorIcmsOutras;

            AppendLine(stringBuilder);

            // The second line reuses the totals computed above and changes only the municipality
            // field, so the two lines differ only in municipality code.
            _codigoMunicipio.Value = "99994";
            _valorIcmsBaseCalculo.Value = valorIcmsBaseCalculo;
            _valorIcmsIsentasNaoTribt.Value = valorIcmsIsentasNaoTribt;
            _valorIcmsOutras.Value = valorIcmsOutras;

            AppendLine(stringBuilder);
        }
    }
}
