/*
 * Writes the E001 opening line with the indicator SemIformacaoInformacao and then appends each
 * child record in the order BlocoE attached them.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using IndicadorMovimentoInformacao = GaldeZa.DI.Sped.RegistroAbertura.IndicadorMovimento;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE001 : RegistroAbertura
    {
        public RegistroE001() : base("E001") { }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The indicator is fixed and does not depend on whether the children write any lines.
            AppendLineIndicadorMovimento(stringBuilder, IndicadorMovimentoInformacao.SemIformacaoInformacao);
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
