/*
 * Carries one row of a financial report as settable properties, plus two nested structs holding
 * the string keys used to refer to those properties by name. The class has no logic of its own.
 * Code that fills or reads it must agree with these keys, because nothing here ties a key to its
 * property.
 */
namespace GaldeZa.DI.Sped
{
    public class RelFinanceiroDocument
    {
        public int CatId { get; set; }
        public string CatCode { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal Amount00 { get; set; }
        public decimal Amount01 { get; set; }
        public decimal Amount02 { get; set; }
        public int GroupMask { get; set; }
        public string NatAccount { get; set; }
        public int Levels { get; set; }
        public int TemplateId { get; set; }
        public string Reversal { get; set; }
        public string Notes { get; set; }
        public int FatherNum { get; set; }
        public int VisOrder { get; set; }
        public string Account { get; set; }

        /// <summary>
        /// Holds one static readonly string key per property, except Amount00, Amount01 and
        /// Amount02. The GroupMask property is keyed as GroupMax. Because these are readonly fields
        /// rather than constants, they cannot be used as switch case labels or attribute arguments.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string CatId = "CatId";
            public static readonly string CatCode = "CatCode";
            public static readonly string Name = "Name";
            public static readonly string Amount = "Amount";
            public static readonly string GroupMax = "GroupMax";
            public static readonly string NatAccount = "NatAccount";
            public static readonly string Levels = "Levels";
            public static readonly string TemplateId = "TemplateId";
            public static readonly string Reversal = "Reversal";
            public static readonly string Notes = "Notes";
            public static readonly string FatherNum = "FatherNum";
            public static readonly string VisOrder = "VisOrder";
            public static readonly string Account = "Account";
        }

        /// <summary>
        /// Holds the same keys as FieldsName with one difference: NatAccount maps to NaturezaConta
        /// rather than NatAccount. The two structs therefore give different strings for that field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string CatId = "CatId";
            public static readonly string CatCode = "CatCode";
            public static readonly string Name = "Name";
            public static readonly string Amount = "Amount";
            public static readonly string GroupMask = "GroupMax";
            public static readonly string NatAccount = "NaturezaConta";
            public static readonly string Levels = "Levels";
            public static readonly string TemplateId = "TemplateId";
            public static readonly string Reversal = "Reversal";
            public static readonly string Notes = "Notes";
            public static readonly string FatherNum = "FatherNum";
            public static readonly string VisOrder = "VisOrder";
            public static readonly string Account = "Account";
        }
    }
}
