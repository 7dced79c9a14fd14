/*
 * Extends Movimento with per-line item data (code, name, NCM, situation description and line
 * number), and uses two structs of static strings to pair each item column's property name with a
 * display caption.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.AnaliseFiscal
{
    public partial class AnaliseDeMovimentoFiscal : Movimento
    {
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public string NCM { get; set; }
        public string SituacaoNome { get; set; }
        public int LineNum { get; set; }


        /// <summary>
        /// nameof yields the bare identifier, so each value equals the matching property name
        /// above. LineNum has no entry here or in the captions.
        /// </summary>
        public struct FieldsNameItem
        {
            public static readonly string ItemCode = nameof(ItemCode);
            public static readonly string ItemName = nameof(ItemName);
            public static readonly string NCM = nameof(NCM);
            public static readonly string SituacaoNome = nameof(SituacaoNome);
        }

        public struct FieldsDescriptioItem
        {
            public static readonly string ItemCode = "Código do item";
            public static readonly string ItemName = "Descrição do item";
            public static readonly string NCM = "NCM";
            public static readonly string SituacaoNome = "Descrição situação";
        }
    }
}
