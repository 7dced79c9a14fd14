namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Starts at 1, so the default 0 is none of the four. Values 2 and 4 take the grouping of 1 and
    /// 3 and further split it by the DESIF tributação code.
    /// </summary>
    public enum DesIfTipoConsolidacaoEnum
    {
        /// <summary>
        /// 1 – Instituição e a alíquota
        /// 
        /// Informar quais instituições financeiras o município quer receber a declaração separada
        /// pelas alíquotas praticadas. Exemplo: o município quer ter todas as declarações da 
        /// Caixa separadas de acordo com as distintas alíquotas do ISSQN praticadas.
        /// </summary>
        Instituicaoealiquota = 1,

        /// <summary>
        /// 2 –  Instituição, a alíquota e o código de tributação DESIF
        /// 
        /// Informar quais instituições financeiras o município quer receber a declaração
        /// separada pelas alíquotas praticadas e, ainda, pelos códigos de tributação
        /// nacional. Exemplo: o município quer ter todas as declarações da Caixa e da
        /// Caixa Seguros separadas de acordo com as alíquotas do ISSQN praticadas
        /// (municípios com diferentes alíquotas) e, ainda, se as declarações referem-se
        /// apenas a tarifas, a juros ou outras rendas e assim por diante;
        /// </summary>
        InstituicaoaliquotaecodigodetributacaoDESIF = 2,

        /// <summary> 3 –  Dependência e alíquota
        /// 
        /// Informar o número do CNPJ de todas as dependências da instituição financeira e 
        /// a respectiva alíquota
        /// </summary>
        Dependenciaealiquota = 3,

        /// <summary>
        /// 4 –  Dependência, a alíquota e o código de tributação DESIF
        /// 
        /// Informar o número do CNPJ de todas as dependências da instituição financeira e 
        /// a respectiva alíquota
        /// </summary>
        DependenciaaliquotaecodigodetributacaoDESIF = 4
    }
}
