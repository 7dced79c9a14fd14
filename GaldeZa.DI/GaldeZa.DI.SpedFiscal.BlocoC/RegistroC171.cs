/*
 * Defines a record identified as C171 that holds a tank number text field and a quantity numeric
 * field, and that acts as a child in the movement hierarchy by taking the Movimento lists passed
 * down by a parent record.
 */
using Obberel.Framework;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC171 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _numtanque = new Alpha("NUM_TANQUE", 3, false, true, null);
        private readonly Numerico _qtde = new Numerico("QTDE", 1, true, false, 0);

        public RegistroC171() : base("C171")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
