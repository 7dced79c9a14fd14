namespace GaldeZa.DI.Nfse.Bloco {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class Pre_NFS_E_XML {
        public Pre_NFS_E_XMLCabecalho cabecalho;

        [System.Xml.Serialization.XmlArrayItemAttribute("Reg_Detalhe", IsNullable=false)]
        public Pre_NFS_E_XMLReg_Detalhe[] Detalhes_Pre_NFS_e;

        public Pre_NFS_E_XMLResumo Resumo;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class Pre_NFS_E_XMLCabecalho {
        
        public string Cab_CNPJ;
        
        public string Cab_Bloco_Pre_NFS_e;
        
        public string Cab_Descricao;
        
        public string Cab_Versao;
        
        public string Cab_Data;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class Pre_NFS_E_XMLReg_Detalhe {
        
        public string Pre_NFS_E_Det_Seq;
        
        public string Pre_NFS_E_Det_Cod_Validacao;
        
        public string Pre_NFS_E_Det_IP_Cadastro;
        
        public string Pre_NFS_E_Det_IP_Cancelamento;
        
        public string Pre_NFS_E_Det_NFS_E_Numero;
        
        public string Pre_NFS_E_Det_NFS_E_Especie;
        
        public string Pre_NFS_E_Det_NFS_E_Atividade;
        
        public string Pre_NFS_E_Det_NFS_E_Mes_PA;
        
        public string Pre_NFS_E_Det_NFS_E_Ano_PA;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class Pre_NFS_E_XMLResumo {
        
        public ushort Resumo_Quantidade_Detalhes;
    }
}
