namespace GaldeZa.Dominio.FonteDeDadosFiscais.Apuracao
{
    /// <summary>Tipo do código de ajuste da apuração do ICMS (tabela 5.1.1 do SPED Fiscal).</summary>
    public static class TipoAjusteApuracao
    {
        /// <summary>
        /// Reflexo do ajuste na apuração: o quarto caractere do código de ajuste (AjusteApuracao.Grupo).
        /// </summary>
        public enum GrupoAjusteEnum
        {
            OutrosDebitos = 0,
            EstornoCreditos = 1,
            OutrosCreditos = 2,
            EstornoDebitos = 3,
            DeducoesDaApuração = 4,
            DebitosEspeciais = 5
        }
    }
}
