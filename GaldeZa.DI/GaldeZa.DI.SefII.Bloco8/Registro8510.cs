/*
 * Defines record 8510 with three fields: a decree number of up to 5 digits, the decree date and a
 * nature indicator, all registered in the constructor. The list-based Append returns without
 * output, and the params overload throws NotSupportedException, so this record writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using System.Collections.Generic;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Informação de benefício do registro 8510
    /// </summary>
    public class Registro8510 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _numeroDecretoBeneficio = new Numerico("DE_BF_AJ", 5, true, false, 0);

        private readonly NumericoData _dataDecreto = new NumericoData("DT_BF_AJ", true);

        private readonly Numerico _indNatureza = new Numerico("IND_NAT_AJ", 1);

        public Registro8510() : base("8510")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroDecretoBeneficio);
            AddField(_dataDecreto);
            AddField(_indNatureza);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Returns immediately, so the movimentos argument has no effect.
            return;
        }
    }
}
