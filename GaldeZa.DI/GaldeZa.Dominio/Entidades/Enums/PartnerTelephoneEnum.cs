namespace GaldeZa.Dominio.Entidades.Enums
{
    /// <summary>
    /// Como os campos Telefone 1 e Telefone 2 do parceiro de negócios guardam DDD e número (Entidade.PartnerTelephoneId).
    /// </summary>
    public enum PartnerTelephoneEnum
    {
        /// <summary>Ambos os campos como DDD+Telefone.</summary>
        DDDTelefone = 0,

        /// <summary>Telefone 1 é o DDD e Telefone 2 o número.</summary>
        Telefone1 = 1,

        /// <summary>Telefone 2 é o DDD e Telefone 1 o número.</summary>
        Telefone2 = 2
    }
}
