namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeEcf.Xsd0001 {
    using System.Xml.Serialization;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("CF-e-ECFCanc", Namespace="", IsNullable=false)]
    public partial class CFeECFCanc {
        
        [System.Xml.Serialization.XmlElementAttribute("infCF-e-ECF")]
        public CFeECFCancInfCFeECF infCFeECF;
    }
}
