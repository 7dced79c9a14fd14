using System.ComponentModel;

namespace GaldeZa.DI.DES.DESRecifePE.Enuns
{
    /// <summary>
    /// O campo 6 deve ser preenchida com um dos seguintes valores:
    /// 0 – Nenhum (não optante)
    /// 3 – Sociedade Simples (quando permitido e formalizado pela prefeitura que assim pode ser declarado).
    /// </summary>
    public enum RegimeEspecialDeTributacaoEnum
    {
        [Description("Nenhum")]
        Nenhum = 0,

        /// <summary>
        /// Values are the field 6 codes, so 1 and 2 are not members.
        /// </summary>
        [Description("Sociedade Simples")]
        SociedadeSimples = 3
    }
}
