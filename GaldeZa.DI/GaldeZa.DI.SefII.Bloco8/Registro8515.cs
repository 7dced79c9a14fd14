/*
 * Defines record 8515 with a single IND_AP field. Neither Append overload writes a line: the
 * params overload throws NotSupportedException and the list overload returns at once.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Subapuração do Benefício
    /// </summary>
    public class Registro8515 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indSubApuracao = new Numerico("IND_AP", 1);

        public Registro8515() : base("8515")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indSubApuracao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Returns before any field is filled, so no line is written.
            return;
        }
    }
}
