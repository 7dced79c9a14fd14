namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Enum values are not the four-digit codes in the summaries. Outrostiposdepostos is 7 while
    /// its code is 0020, so code equals value does not hold for it.
    /// </summary>
    public enum DesIfTiposdeDependenciasEnum
    {
        /// <summary>
        /// Agência Matriz: 0001
        /// </summary>
        AgenciaMatriz = 1,

        /// <summary>
        /// Agência Filial: 0002
        /// </summary>
        AgenciaFilial = 2,

        /// <summary>
        /// Unidade Administrativa Desmembrada – UAD: 0003
        /// </summary>
        UnidadeAdministrativaDesmembradaUAD = 3,

        /// <summary>
        /// Posto de Atendimento Bancário – PAB: 0004
        /// </summary>
        PostodeAtendimentoBancarioPAB = 4,

        /// <summary>
        /// Posto de Atendimento Eletrônico – PAE: 0005
        /// </summary>
        PostodeAtendimentoEletronicoPAE = 5,

        /// <summary>
        /// Posto de Atendimento de Cooperativa de Crédito – PAC: 0006
        /// </summary>
        PostodeAtendimentodeCooperativadeCreditoPAC = 6,

        /// <summary>
        /// Outros tipos de postos: 0020
        /// </summary>
        Outrostiposdepostos = 7
    }
}
