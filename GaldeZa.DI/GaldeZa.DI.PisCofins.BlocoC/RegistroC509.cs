/*
 * Declares C509 with a process number field and a process origin field, both registered in the
 * constructor. The override has an empty body, so Append with movements stores the list and writes
 * no line.
 */
namespace GaldeZa.DI.PisCofins.BlocoC
{
    using Sped;
    using Sped.Campos;
    using System.Collections.Generic;

    public class RegistroC509 : Registro, IRegistroMovimentoFilho
    {
        public RegistroC509() : base("C509")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// The one-argument call below binds to the empty params override.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }

        private List<Movimento> _movimentos;
    }
}
