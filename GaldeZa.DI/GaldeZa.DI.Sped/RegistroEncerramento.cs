using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Registro de encerramento de bloco (x990, 9990): QTD_LIN soma as linhas do registro que abre o
    /// bloco e de seus filhos, mais a sua. Um Count dado antes da escrita soma linhas que ainda virão
    /// (o 9999 no 9990).
    /// </summary>
    public abstract class RegistroEncerramento : Registro
    {
        private readonly IRegistro _registroAbertura;
        private readonly Numerico _quantidadeLinhas;

        protected RegistroEncerramento(string numeroRegistro, IRegistro registro) : base(numeroRegistro)
        {
            _registroAbertura = registro;
            _quantidadeLinhas = AddField(new Numerico("QTD_LIN_" + numeroRegistro.Substring(0, 1), 0, true, false, 0));
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            long linhas = Count + 1;

            foreach (var item in _registroAbertura.GetCountSum())
            {
                if (item.Key != NumeroRegistro)
                    linhas += item.Value;
            }

            _quantidadeLinhas.Value = linhas;
            AppendLine(stringBuilder);
        }
    }
}
