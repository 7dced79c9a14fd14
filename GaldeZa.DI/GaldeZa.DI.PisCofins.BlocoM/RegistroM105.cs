/*
 * Declares the layout of an M105 record as eight field objects registered with the base Registro
 * in the constructor. It implements IRegistroMovimentoFilho, the child type that RegistroM100,
 * RegistroM350 and RegistroM500 accept, and offers an Append overload taking a list of Movimento
 * alongside the inherited one.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM105 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Created once per instance, so any writer must assign each field's Value before emitting
        /// a line.
        /// </summary>
        private readonly Alpha _codBaseCalculoCredito = new Alpha("NAT_BC_CRED", 2, false, true);
        private readonly Numerico _cstPis = new Numerico("CST_PIS", 2, true, false, 0);
        private readonly Numerico _valorBasePisTotal = new Numerico("VL_BC_PIS_TOT", 19, false, false, 2);
        private readonly Numerico _valorBasePisCumulativa = new Numerico("VL_BC_PIS_CUM", 19, false, false, 2);
        private readonly Numerico _valorBasePisNaoCumulativa = new Numerico("VL_BC_PIS_NC", 19, false, false, 2);
        private readonly Numerico _valorBaseCalculoCreditoPis = new Numerico("VL_BC_PIS", 19, false, false, 3);
        private readonly Numerico _valorParcelaBaseCalculoCreditoPis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Alpha _descricaoCredito = new Alpha("DESC_CRED", 60);

        /// <summary>
        /// Takes no store; any data must reach it through the Append arguments.
        /// </summary>
        public RegistroM105() : base("M105")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_codBaseCalculoCredito);
            AddField(_cstPis);
            AddField(_valorBasePisTotal);
            AddField(_valorBasePisCumulativa);
            AddField(_valorBasePisNaoCumulativa);
            AddField(_valorBaseCalculoCreditoPis);
            AddField(_valorParcelaBaseCalculoCreditoPis);
            AddField(_descricaoCredito);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
