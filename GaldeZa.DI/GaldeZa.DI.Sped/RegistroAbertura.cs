using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Registro de abertura de bloco (x001): IND_MOV 0 quando o bloco tem dados, 1 quando não tem.
    /// </summary>
    public abstract class RegistroAbertura : Registro
    {
        /// <summary>Valores do IND_MOV que os registros de abertura informam.</summary>
        public enum IndicadorMovimento
        {
            BlocoComDados = 0,
            ComDados = BlocoComDados,
            /// <summary>O bloco E do SPED Fiscal informa sempre 0: E100 e E110 são obrigatórios.</summary>
            SemIformacaoInformacao = BlocoComDados
        }

        private readonly Numerico _indicadorMovimento = new Numerico("IND_MOV", 1, true, false, 0);

        protected RegistroAbertura(string numeroRegistro) : base(numeroRegistro)
        {
            AddField(_indicadorMovimento);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder, Registros.Count > 0 ? 0 : 1);

            foreach (var registro in Registros)
                registro.Append(stringBuilder, chaveRegistroSuperior);
        }

        protected void AppendLineIndicadorMovimento(IStringBuilder stringBuilder, IndicadorMovimento indicadorMovimento)
        {
            AppendLineIndicadorMovimento(stringBuilder, (int)indicadorMovimento);
        }

        protected void AppendLineIndicadorMovimento(IStringBuilder stringBuilder, int indicadorMovimento = 0)
        {
            _indicadorMovimento.Value = indicadorMovimento;
            AppendLine(stringBuilder);
        }
    }
}
