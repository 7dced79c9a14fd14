using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    /// <summary>
    /// Registro tipo 33 da DAC (Alagoas): o detalhamento dos outros débitos e outros créditos do ICMS que o tipo 31/32 totaliza,
    /// uma linha por ajuste da apuração do período. O quarto caractere do código do ajuste (tabela 5.1.1) diz o tipo:
    /// 0 outros débitos ("D"), 2 outros créditos ("C"); os demais ajustes (estornos, deduções) ficam nos seus campos do tipo 32.
    /// </summary>
    public class Tipo33_Detalhamento_Outros_Debitos_Outros_Creditos_Do_Icms : RegistroDacWithDefaults
    {
        private readonly NumericoPeriodoDac _periodoInicial = new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");
        private readonly NumericoPeriodoDac _periodoFinal = new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");
        private readonly AlphaDac _tipo = new AlphaDac("TIPO", 1);
        private readonly NumericoDac _valor = new NumericoDac("VALOR", 14, true, true, 2);
        private readonly AlphaDac _historico = new AlphaDac("HISTORICO", 100);

        public Tipo33_Detalhamento_Outros_Debitos_Outros_Creditos_Do_Icms() : base("33")
        {
            AddField(_periodoInicial);
            AddField(_periodoFinal);
            AddField(_tipo);
            AddField(_valor);
            AddField(_historico);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var ajustes = (ParametroDac.AjusteApuracaoIcms ?? Enumerable.Empty<GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento>())
                .Where(a => a.AjusteApuracao != null && a.AjusteApuracao.Length > 3 && (a.AjusteApuracao[3] == '0' || a.AjusteApuracao[3] == '2'))
                .GroupBy(a => new { Tipo = a.AjusteApuracao[3] == '0' ? "D" : "C", a.AjusteApuracao, a.Complemento });

            foreach (var ajuste in ajustes)
            {
                _periodoInicial.Value = ParametroDac.DataInicio;
                _periodoFinal.Value = ParametroDac.DataFinal;
                _tipo.Value = ajuste.Key.Tipo;
                _valor.Value = ajuste.Sum(a => a.Valor);
                _historico.Value = string.IsNullOrWhiteSpace(ajuste.Key.Complemento) ? ajuste.Key.AjusteApuracao : ajuste.Key.Complemento;
                AppendLine(stringBuilder);
            }
        }
    }
}
