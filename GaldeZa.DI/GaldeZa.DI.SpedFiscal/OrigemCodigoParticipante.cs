namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Valores de Entidade.OrigemParticipante em que o código do participante é o CardCode do SAP; nos demais ele é o
    /// número do documento (CNPJ/CPF), como em TaxAuxiliar.ObterCodigoParticipanteAPartirConfiguracaoEntidade.
    /// </summary>
    public static class OrigemCodigoParticipante
    {
        public const int NomeCardCodeSap = 0;
        public const int NumeroDocumentoSap = 2;
    }
}
