/*
 * Defines the M505 record layout as nine fields, two text and seven numeric. The constructor
 * registers them in declaration order, and that order is the record's column order. The class
 * implements IRegistroMovimentoFilho, so besides the params-based Append override it offers an
 * Append overload that takes a List of Movimento.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM505 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _codBaseCalculoCredito = new("NAT_BC_CRED", 2, false, true);
        private readonly Numerico _codigoCstCofins = new("CST_COFINS", 2, true, false);
        private readonly Numerico _valorBaseCofins = new("VL_BC_COFINS_TOT", 19);
        private readonly Numerico _valorBaseCofinsCumulativo = new("VL_BC_COFINS_CUM", 19);
        private readonly Numerico _naturezaFrete = new("VL_BC_COFINS_NC", 19);
        /// <summary>
        /// The trailing constructor arguments differ across fields: 4 here and 3 on the two fields
        /// that follow.
        /// </summary>
        private readonly Numerico _baseCofinsCredito = new("VL_BC_COFINS", 19, false, false, 4);
        private readonly Numerico _baseCreditoApuradoTotal = new("VL_ITEM", 19, false, false, 3);
        private readonly Numerico _parcelaBaseCofinsCredito = new("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Alpha _decricaoCredito = new("DESC_CRED", 60);

        public RegistroM505() : base("M505")
        {
            // The fields are registered in the constructor, so every instance carries the full
            // layout before any Append call.
            AddiFields();
        }

        /// <summary>
        /// The order of these calls is the column order of the record.
        /// </summary>
        private void AddiFields()
        {
            AddField(_codBaseCalculoCredito);
            AddField(_codigoCstCofins);
            AddField(_valorBaseCofins);
            AddField(_valorBaseCofinsCumulativo);
            AddField(_naturezaFrete);
            AddField(_baseCofinsCredito);
            AddField(_baseCreditoApuradoTotal);
            AddField(_parcelaBaseCofinsCredito);
            AddField(_decricaoCredito);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// This overload is the one that IRegistroMovimentoFilho provides, alongside the params
        /// override above.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
