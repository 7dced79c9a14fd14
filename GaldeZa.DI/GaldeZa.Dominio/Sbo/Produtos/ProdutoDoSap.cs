using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.Produtos
{
    /// <summary>
    /// Item do cadastro do SAP Business One (OITM): código, tipo de material, as 64 propriedades do item
    /// (QryGroup1..QryGroup64, "Y" ou "N") e os campos de usuário pedidos na consulta.
    /// </summary>
    public class ProdutoDoSap
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string MatType { get; set; }
        /// <summary>
        /// This starts as an empty dictionary rather than null. A reader can add keys for requested
        /// user fields directly, and a caller can look them up without a null check. A field that
        /// was not requested is simply absent, so TryGetValue reports it as missing instead of
        /// returning null.
        /// </summary>
        public Dictionary<string, object> CamposDeUsuario { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// The QryGroup properties have no default and stay null until a reader assigns them.
        /// Because they are separate properties, code that wants property n by number has to go
        /// through its name, such as QryGroup12, or use reflection.
        /// </summary>
        public string QryGroup1 { get; set; }
        public string QryGroup2 { get; set; }
        public string QryGroup3 { get; set; }
        public string QryGroup4 { get; set; }
        public string QryGroup5 { get; set; }
        public string QryGroup6 { get; set; }
        public string QryGroup7 { get; set; }
        public string QryGroup8 { get; set; }
        public string QryGroup9 { get; set; }
        public string QryGroup10 { get; set; }
        public string QryGroup11 { get; set; }
        public string QryGroup12 { get; set; }
        public string QryGroup13 { get; set; }
        public string QryGroup14 { get; set; }
        public string QryGroup15 { get; set; }
        public string QryGroup16 { get; set; }
        public string QryGroup17 { get; set; }
        public string QryGroup18 { get; set; }
        public string QryGroup19 { get; set; }
        public string QryGroup20 { get; set; }
        public string QryGroup21 { get; set; }
        public string QryGroup22 { get; set; }
        public string QryGroup23 { get; set; }
        public string QryGroup24 { get; set; }
        public string QryGroup25 { get; set; }
        public string QryGroup26 { get; set; }
        public string QryGroup27 { get; set; }
        public string QryGroup28 { get; set; }
        public string QryGroup29 { get; set; }
        public string QryGroup30 { get; set; }
        public string QryGroup31 { get; set; }
        public string QryGroup32 { get; set; }
        public string QryGroup33 { get; set; }
        public string QryGroup34 { get; set; }
        public string QryGroup35 { get; set; }
        public string QryGroup36 { get; set; }
        public string QryGroup37 { get; set; }
        public string QryGroup38 { get; set; }
        public string QryGroup39 { get; set; }
        public string QryGroup40 { get; set; }
        public string QryGroup41 { get; set; }
        public string QryGroup42 { get; set; }
        public string QryGroup43 { get; set; }
        public string QryGroup44 { get; set; }
        public string QryGroup45 { get; set; }
        public string QryGroup46 { get; set; }
        public string QryGroup47 { get; set; }
        public string QryGroup48 { get; set; }
        public string QryGroup49 { get; set; }
        public string QryGroup50 { get; set; }
        public string QryGroup51 { get; set; }
        public string QryGroup52 { get; set; }
        public string QryGroup53 { get; set; }
        public string QryGroup54 { get; set; }
        public string QryGroup55 { get; set; }
        public string QryGroup56 { get; set; }
        public string QryGroup57 { get; set; }
        public string QryGroup58 { get; set; }
        public string QryGroup59 { get; set; }
        public string QryGroup60 { get; set; }
        public string QryGroup61 { get; set; }
        public string QryGroup62 { get; set; }
        public string QryGroup63 { get; set; }
        public string QryGroup64 { get; set; }
    }

    /// <summary>Componente da estrutura de um produto (ITT1): pai, linha, código, quantidade e depósito.</summary>
    public class ProdutoDeEstruturaDoSap
    {
        public string Father { get; set; }
        /// <summary>
        /// ChildNum is the line order within the parent's structure. The ITT1 query sorts by it, so
        /// lists come back in this order.
        /// </summary>
        public int ChildNum { get; set; }
        public string Code { get; set; }
        public decimal Quantity { get; set; }
        public string Warehouse { get; set; }
    }

    /// <summary>Propriedade de item do SAP Business One (OITG): o número da propriedade e o seu nome.</summary>
    public class ItemPropriedade
    {
        /// <summary>
        /// ItmsTypCod is read as an int and ItmsGrpNam as text. Nothing in this class ties a number
        /// to any QryGroup property.
        /// </summary>
        public int ItmsTypCod { get; set; }
        public string ItmsGrpNam { get; set; }
    }
}
