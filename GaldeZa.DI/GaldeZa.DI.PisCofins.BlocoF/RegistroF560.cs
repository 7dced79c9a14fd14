/*
 * Defines record F560 with fifteen fields: the total revenue, then a PIS group and a COFINS group,
 * then model, CFOP, account and complementary text. Each tax group holds a situation code, a
 * discount, a quantity base, a per-unit rate and the tax value. The constructor attaches the
 * caller's child records before registering the fields, and it takes no store or establishment.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF560 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// The final argument follows the kind of amount: 2 for money values, 3 for quantity bases,
        /// 4 for per-unit rates and 0 for the situation codes. Only the revenue total and the two
        /// situation codes pass true as the third argument.
        /// </summary>
        private readonly Campos.Numerico _vlrTotalReceitaAuferida = new Campos.Numerico("VL_REC_COMP", 19, true, false, 2);
        private readonly Campos.Numerico _codigoSitTribPis = new Campos.Numerico("CST_PIS", 2, true, false, 0);
        private readonly Campos.Numerico _valorDescontoPis = new Campos.Numerico("VL_DESC_PIS", 19, false, false, 2);
        private readonly Campos.Numerico _bcPisQuantidade = new Campos.Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Campos.Numerico _aliquotaPisReais = new Campos.Numerico("ALIQ_PIS_QUANT", 8, false, false, 4);
        private readonly Campos.Numerico _valorPis = new Campos.Numerico("VL_PIS", 19, false, false, 2);

        private readonly Campos.Numerico _codigoSitTribCofins = new Campos.Numerico("CST_COFINS", 2, true, false, 0);
        private readonly Campos.Numerico _valorDescontoCofins = new Campos.Numerico("VL_DESC_COFINS", 19, false, false, 2);
        private readonly Campos.Numerico _bcCofinsQuantidade = new Campos.Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Campos.Numerico _aliquotaCofinsReais = new Campos.Numerico("ALIQ_COFINS_QUANT", 8, false, false, 4);
        private readonly Campos.Numerico _valorCofins = new Campos.Numerico("VL_COFINS", 19, false, false, 2);

        private readonly Campos.Alpha _codigoModelo = new Campos.Alpha("COD_MOD", 2);
        private readonly Campos.Numerico _cfop= new Campos.Numerico("CFOP", 4);
        private readonly Campos.Alpha _codigoConta= new Campos.Alpha("COD_CTA", 60);
        private readonly Campos.Alpha _informacaoComplementar= new Campos.Alpha("INFO_COMPL", 255);

        public RegistroF560(System.Collections.Generic.List<IRegistroMovimentoFilho> registrosFilhos) : base("F560")
        {
            // Each child is added to the inherited Registros in list order. A null list throws on
            // ForEach, and a child passed twice is added twice.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddiFields();
        }

        private void AddiFields()
        {
            // Fields are registered in the same grouping as declared: the PIS group, then the
            // COFINS group, ending with model, CFOP, account and complementary text.
            AddField(_vlrTotalReceitaAuferida);
            AddField(_codigoSitTribPis);
            AddField(_valorDescontoPis);
            AddField(_bcPisQuantidade);
            AddField(_aliquotaPisReais);
            AddField(_valorPis);

            AddField(_codigoSitTribCofins);
            AddField(_valorDescontoCofins);
            AddField(_bcCofinsQuantidade);
            AddField(_aliquotaCofinsReais);
            AddField(_valorCofins);

            AddField(_codigoModelo);
            AddField(_cfop);
            AddField(_codigoConta);
            AddField(_informacaoComplementar);
        }

        public void Append(IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
