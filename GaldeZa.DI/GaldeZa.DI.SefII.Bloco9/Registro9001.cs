/*
 * Writes the opening record of block 9, always flagged as a block with data, followed by the one
 * child record given at construction.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.Bloco9
{
    /// <summary>
    /// Abertura do Bloco 9
    /// </summary>
    public class Registro9001 : RegistroAbertura
    {
        private readonly IRegistro _registroFilho;

        public Registro9001(IRegistro registroFilho) : base("9001")
        {
            this._registroFilho = registroFilho;
            // The child is registered with the base and also kept in the field, so that Append can
            // write it directly.
            this.AddRecord(registroFilho);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The indicator is fixed rather than derived from the child's content.
            AppendLineIndicadorMovimento(stringBuilder, IndicadorMovimento.BlocoComDados);
            _registroFilho.Append(stringBuilder);
        }
    }
}
