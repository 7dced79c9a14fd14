/*
 * Declares record 8170 with six fields: two amounts, a process number, an origin indicator, a
 * description of up to 60 characters and a comment of up to 255. The constructor registers them
 * with the base Registro. Neither Append overload writes a line: the params overload throws
 * NotSupportedException and the list overload returns at once. Placing this record among a
 * parent's children therefore adds nothing to the output.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Descrição e comentários de outras informações relativas
    /// às células VL_ACUM e VL_PU do Registro 8165 
    /// </summary>
    public class Registro8170 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorCreditoAcumuladoEx = new Numerico("VL_CA_EX", 1);

        private readonly Numerico _valorCreditoAcumuladoCorrente = new Numerico("VL_CA_OS", 1);

        /// <summary>
        /// NUM_PROC uses the longer Numerico constructor with length 30, the same argument pattern
        /// used for the other code-like numeric fields in this block.
        /// </summary>
        private readonly Numerico _numeroProcesso = new Numerico("NUM_PROC", 30, true, false, 0);

        private readonly Numerico _indOrigemProcesso = new Numerico("IND_PROC", 1);

        private readonly Alpha _descProcesso = new Alpha("DESCR_PROC", 60);

        private readonly Alpha _comentarios = new Alpha("COMENT", 255);

        public Registro8170() : base("8170")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorCreditoAcumuladoEx);
            AddField(_valorCreditoAcumuladoCorrente);
            AddField(_numeroProcesso);
            AddField(_indOrigemProcesso);
            AddField(_descProcesso);
            AddField(_comentarios);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // No field is assigned and AppendLine is not called, so the movimentos list goes
            // unread.
            return;
        }
    }
}
