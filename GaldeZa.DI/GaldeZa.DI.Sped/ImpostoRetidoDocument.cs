/*
 * Holds one row of values as auto-properties and names them through two nested structs of static
 * readonly strings. FieldsName's strings equal the property names, and FieldsDescription gives a
 * display text for most of those names. Both structs contain only static fields, so code reads
 * them as FieldsName.X without an instance. The class has no logic, and unset values keep their
 * defaults: null strings, 0 numbers, false for Sel and DateTime.MinValue for the dates.
 */
using System;

namespace GaldeZa.DI.Sped
{
    public class ImpostoRetidoDocument
    {
        /// <summary>
        /// These are static readonly rather than const, so their values are read at run time and
        /// are not copied into calling assemblies at compile time. Entidade is the only property
        /// without a key here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Sel = "Sel";
            public static readonly string TransId = "TransId";
            public static readonly string CardCode = "CardCode";
            public static readonly string Account = "Account";
            public static readonly string LineMemo = "LineMemo";
            public static readonly string RefDate = "RefDate";
            public static readonly string Credit = "Credit";
            public static readonly string Debit = "Debit";
            public static readonly string Saldo = "Saldo";
            public static readonly string Project = "Project";
            public static readonly string TaxDate = "TaxDate";
            public static readonly string DueDate = "DueDate";
            public static readonly string MthDate = "MthDate";
            public static readonly string BPLId = "BPLId";
            public static readonly string BPLName = "BPLName";
            public static readonly string TransLineId = "TransLineId";
            public static readonly string ProfitCode = "ProfitCode";
            public static readonly string OcrCode2 = "OcrCode2";
            public static readonly string OcrCode3 = "OcrCode3";
            public static readonly string OcrCode4 = "OcrCode4";
            public static readonly string OcrCode5 = "OcrCode5";
            public static readonly string Canceled = "Canceled";
            public static readonly string TaxTypeId = "TaxTypeId";
        }

        /// <summary>
        /// Uses the same member names as FieldsName, but Project and Canceled have no entry here.
        /// Several entries, such as TaxDate and BPLId, repeat the raw name instead of a Portuguese
        /// label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Sel = "Sel";
            public static readonly string TransId = "Nº transação";
            public static readonly string CardCode = "PN";
            public static readonly string Account = "Cta.contáb";
            public static readonly string Debit = "Débito";
            public static readonly string Credit = "Crédito";
            public static readonly string LineMemo = "Observações";
            public static readonly string RefDate = "Data de lançamento";
            public static readonly string Saldo = "Saldo";
            public static readonly string TaxDate = "TaxDate";
            public static readonly string DueDate = "DueDate";
            public static readonly string MthDate = "MthDate";
            public static readonly string BPLId = "BPLId";
            public static readonly string BPLName = "BPLName";
            public static readonly string TransLineId = "TransLineId";
            public static readonly string ProfitCode = "Centro de Custo LCM";
            public static readonly string OcrCode2 = "Dimensão 2";
            public static readonly string OcrCode3 = "Dimensão 3";
            public static readonly string OcrCode4 = "Dimensão 4";
            public static readonly string OcrCode5 = "Dimensão 5";
            public static readonly string TaxTypeId = "ID do Imposto Retido";
        }

        public int Entidade { get; set; }
        public Boolean Sel { get; set; }
        public string CardCode { get; set; }
        public int TransId { get; set; }
        public string Account { get; set; }
        /// <summary>
        /// Debit, Credit and Saldo are independent decimal properties, and nothing here derives
        /// Saldo from the other two, so whoever fills the row must set it.
        /// </summary>
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public string LineMemo { get; set; }
        public DateTime RefDate { get; set; }
        public decimal Saldo { get; set; }
        public string Project { get; set; }
        public DateTime TaxDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime MthDate { get; set; }
        public int BPLId { get; set; }
        public string BPLName { get; set; }
        public int TransLineId { get; set; }
        public string ProfitCode { get; set; }
        public string OcrCode2 { get; set; }
        public string OcrCode3 { get; set; }
        public string OcrCode4 { get; set; }
        public string OcrCode5 { get; set; }
        public string Canceled { get; set; }
        public int TaxTypeId { get; set; }
    }
}
