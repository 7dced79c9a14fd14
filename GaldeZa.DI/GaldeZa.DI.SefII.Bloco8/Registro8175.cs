/*
 * Defines record 8175 with four fields: a use indicator, an amount, an IE text of up to 14
 * characters and a comment of up to 255. The list-based Append returns without writing anything.
 * The params overload throws NotSupportedException, so reaching this record emits no line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Outros Créditos e Ajustes a Crédito
    /// </summary>
    public class Registro8175 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indUtiliCredito = new Numerico("IND_UT", 1);

        private readonly Numerico _valorOutroDebito = new Numerico("VL_UT", 1);

        private readonly Alpha _ie = new Alpha("IE", 14);

        private readonly Alpha _comentarios = new Alpha("COMENT", 255);

        public Registro8175() : base("8175")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indUtiliCredito);
            AddField(_valorOutroDebito);
            AddField(_ie);
            AddField(_comentarios);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Returns before any field is set or AppendLine is called, so the list argument has no
            // effect.
            return;
        }
    }
}
