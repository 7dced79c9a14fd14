/*
 * Defines the 1102 movement child record; the parameterless constructor registers its three
 * credit-portion field objects in declaration order. As an IRegistroMovimentoFilho it can be
 * placed in the child lists that Registro1101, Registro1210 and Registro1220 attach to their
 * Registros collections.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1102 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _parcelaCreditoPisReceitaTrib = new Numerico("VL_CRED_PIS_TRIB_MI", 19, false, false, 2);
        private readonly Numerico _parcelaCreditoPisReceitaNaoTrib = new Numerico("VL_CRED_PIS_NT_MI", 19, false, false, 2);
        private readonly Numerico _parcelaCreditoPisReceitaExport = new Numerico("VL_CRED_PIS_ EXP", 19, false, false, 2);
        
        public Registro1102() : base("1102")
        {
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_parcelaCreditoPisReceitaTrib);
            AddField(_parcelaCreditoPisReceitaNaoTrib);
            AddField(_parcelaCreditoPisReceitaExport);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Overload for callers that hold a list of Movimento items rather than a parent key.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
