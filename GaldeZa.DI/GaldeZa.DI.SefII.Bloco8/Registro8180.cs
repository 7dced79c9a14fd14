/*
 * Defines record 8180 with five fields: a debit indicator, an ICMS amount, a four-character
 * revenue code, an IE of up to 14 characters and a comment. They are registered in the
 * constructor. The list-based Append writes nothing, and the params overload throws
 * NotSupportedException.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Outros Débitos do ICMS
    /// </summary>
    public class Registro8180 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indDebito = new Numerico("IND_CD", 1);

        private readonly Numerico _valorDebitoIcms = new Numerico("VL_DEB", 1);

        private readonly Alpha _codReceita = new Alpha("COD_REC", 4);

        private readonly Alpha _ie = new Alpha("IE", 14);

        private readonly Alpha _comentarios = new Alpha("COMENT", 255);

        public Registro8180() : base("8180")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indDebito);
            AddField(_valorDebitoIcms);
            AddField(_codReceita);
            AddField(_ie);
            AddField(_comentarios);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Returns at once; no line is written for any input, including an empty or null list.
            return;
        }
    }
}
