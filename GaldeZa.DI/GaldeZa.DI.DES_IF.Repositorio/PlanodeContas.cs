/*
 * Describes a chart-of-accounts row used for DES-IF. FieldsName holds the column names of the text
 * fields and of Levels, and Description holds a label for each of them. The instance properties
 * carry the account code, name and parent, the DES-IF and COSIF codes, the mixed-account split
 * code, the superior account, the level, and the balance amounts.
 */
using Obberel.DI;
using GaldeZa.DI.Comum.Repository;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DES_IF.Repositorio
{
    public class PlanodeContas
    {
        /// <summary>
        /// Column names, held as static strings so queries can refer to the columns without
        /// repeating literals.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string AcctCode = "AcctCode";
            public static readonly string AcctName = "AcctName";
            public static readonly string U_TX_CodigoDesIf = "U_TX_CodigoDesIf";
            public static readonly string FatherNum = "FatherNum";
            public static readonly string U_TX_ContaCOSIF = "U_TX_ContaCOSIF";
            public static readonly string U_TX_Des_Mista = "U_TX_Des_Mista";
            public static readonly string U_TX_OutrosProdServDesIf = "U_TX_OutrosProdServDesIf";
            public static readonly string Levels = "Levels";
            public static readonly string U_TX_Des_ContaSuperior = "U_TX_Des_ContaSuperior";
        }

        /// <summary>
        /// Display labels, keyed by the same names as FieldsName.
        /// </summary>
        public struct Description
        {
            public static readonly string AcctCode = "Código de conta";
            public static readonly string AcctName = "Nome da conta";
            public static readonly string U_TX_CodigoDesIf = "Conta Cosif";
            public static readonly string FatherNum = "FatherNum";
            public static readonly string U_TX_ContaCOSIF = "Código DesIf";
            public static readonly string U_TX_Des_Mista = "Código Desdobramento Conta Mista";
            public static readonly string U_TX_OutrosProdServDesIf = "Código Outros Produtos e Serviços";
            public static readonly string Levels = "Levels";
            public static readonly string U_TX_Des_ContaSuperior = "U_TX_Des_ContaSuperior";
        }

        public string AcctCode { get; set; }
        public string AcctName { get; set; }
        public string FatherNum { get; set; }
        public string U_TX_ContaCOSIF { get; set; }
        public string U_TX_CodigoDesIf { get; set; }
        public string U_TX_Des_Mista { get; set; }
        public string U_TX_OutrosProdServDesIf { get; set; }
        public string U_TX_Des_ContaSuperior { get; set; }
        public int Levels { get; set; }
        /// <summary>
        /// The balance and movement amounts have no entry in FieldsName or in Description.
        /// </summary>
        public decimal SldAnterior { get; set; }
        public int GrpLine { get; set; }
        public decimal SaldoInicial { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
    }
}
