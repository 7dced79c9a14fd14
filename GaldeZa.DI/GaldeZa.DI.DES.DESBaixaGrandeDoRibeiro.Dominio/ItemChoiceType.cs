namespace GaldeZa.DI.DES.DESBaixaGrandeDoRibeiro.Dominio
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
    [System.SerializableAttribute()]
    /// <remarks/>
    public enum ItemChoiceType
    {
        /// <remarks/>
        Cnpj,

        /// <remarks/>
        Cpf,
    }
}
