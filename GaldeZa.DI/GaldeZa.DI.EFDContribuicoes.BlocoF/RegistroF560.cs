/*
 * Describes record F560 as fifteen fields: a total revenue value, five PIS fields, five COFINS
 * fields, then document model, CFOP, account code and complementary information. It also takes a
 * caller-supplied list of child records such as F569. The constructor first fills the inherited
 * child collection and then registers the fields. Both of those steps happen once, when the object
 * is built.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF560 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// The last constructor argument follows the kind of value: 2 for money amounts, 3 for
        /// quantity bases, 4 for per-unit rates and 0 for codes such as CST and CFOP.
        /// </summary>
        private readonly Numerico _vlrTotalReceitaAuferida = new Numerico("VL_REC_COMP", 19, true, false, 2);
        private readonly Numerico _codigoSitTribPis = new Numerico("CST_PIS", 2, true, false, 0);
        private readonly Numerico _valorDescontoPis = new Numerico("VL_DESC_PIS", 19, false, false, 2);
        private readonly Numerico _bcPisQuantidade = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Numerico _aliquotaPisReais = new Numerico("ALIQ_PIS_QUANT", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Numerico _codigoSitTribCofins = new Numerico("CST_COFINS", 2, true, false, 0);
        private readonly Numerico _valorDescontoCofins = new Numerico("VL_DESC_COFINS", 19, false, false, 2);
        private readonly Numerico _bcCofinsQuantidade = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _aliquotaCofinsReais = new Numerico("ALIQ_COFINS_QUANT", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, false, false, 0);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255);

        /// <summary>
        /// Children are copied into the inherited Registros collection in list order. A null list
        /// fails on the ForEach call; an empty list leaves the record without children.
        /// </summary>
        public RegistroF560(List<IRegistroMovimentoFilho> registrosFilhos) : base("F560")
        {
            registrosFilhos.ForEach(c => Registros.Add(c));

            AddiFields();
        }

        /// <summary>
        /// Registration runs in the layout order of the field names, from VL_REC_COMP to
        /// INFO_COMPL. Moving a call changes the sequence in which the fields are held.
        /// </summary>
        private void AddiFields()
        {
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

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
