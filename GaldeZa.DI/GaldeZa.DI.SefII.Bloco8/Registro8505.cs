/*
 * Defines record 8505 with five fields: an indicator, a decree number of up to 5 digits, the
 * decree date, a nature indicator and an ICMS charge indicator. The constructor registers them
 * with the base Registro. The list-based Append returns without writing, and the params overload
 * throws NotSupportedException, so the record emits no line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Enquadramento do benefício fiscal
    /// </summary>
    public class Registro8505 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indEnquadramento = new Numerico("IND_BF", 1);

        /// <summary>
        /// DE_BF uses the longer Numerico constructor with length 5, the same pattern as the other
        /// code-like numeric fields here.
        /// </summary>
        private readonly Numerico _numeroDecreto = new Numerico("DE_BF", 5, true, false, 0);

        private readonly NumericoData _dataDecreto = new NumericoData("DT_BF", true);

        private readonly Numerico _indNatureza = new Numerico("IND_NAT", 1);

        private readonly Numerico _indCobrancaIcms = new Numerico("IND_ICMS_MIN", 1);

        public Registro8505() : base("8505")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indEnquadramento);
            AddField(_numeroDecreto);
            AddField(_dataDecreto);
            AddField(_indNatureza);
            AddField(_indCobrancaIcms);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // No value is set and AppendLine is not called.
            return;
        }
    }
}
