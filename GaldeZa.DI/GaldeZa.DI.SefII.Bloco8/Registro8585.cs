/*
 * Declares the "8585" record with four numeric fields, IND_FX and G3_10 to G3_12, registered in
 * that column order. It implements IRegistroMovimentoFilho through an Append overload that takes a
 * list of Movimento.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sef.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8585 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indAliquota = new Numerico("IND_FX", 1, true);
        private readonly Numerico _saidasIncentivadas = new Numerico("G3_10", 1, false, false, 2);
        private readonly Numerico _baseCreditoPresumido = new Numerico("G3_11", 1, false, false, 2);
        private readonly Numerico _creditoPresumidoSaidasInternas = new Numerico("G3_12", 1, false, false, 2);

        /// <summary>
        /// Unlike the Bloco0 records, this constructor takes no store. The fields are registered
        /// once here and kept for the life of the instance.
        /// </summary>
        public Registro8585()
            : base("8585")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_indAliquota);
            AddField<Numerico>(_saidasIncentivadas);
            AddField<Numerico>(_baseCreditoPresumido);
            AddField<Numerico>(_creditoPresumidoSaidasInternas);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
