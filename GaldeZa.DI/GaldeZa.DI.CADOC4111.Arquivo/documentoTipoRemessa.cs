namespace GaldeZa.DI.CADOC4111.Arquivo
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlType(AnonymousType=true)]
    public enum documentoTipoRemessa
    {
        I,

        S
    }
}
