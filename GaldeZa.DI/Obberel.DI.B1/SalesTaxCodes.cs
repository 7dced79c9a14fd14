/*
 * Maps the tax tables of SAP Business One: tax types, tax codes and their rows, and taxes with
 * their rates. It also picks a tax code for a document line. TaxCodeDetermination is built with a
 * company database and a transaction type. Each GetTaxCode call reads the OTCD rules for that type
 * and the given usage, keeps those whose filled-in conditions all match the line, and takes the
 * rule with the most filled-in conditions. The result lands in TaxCode, the call reports whether
 * one was found, and Usage and ItemCode record the last call's inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;

namespace Obberel.DI.B1.SalesTaxCode
{
    /// <summary>Tipo de imposto do SAP Business One (tabela OSTT), com a categoria de imposto da nota fiscal (NfTaxId).</summary>
    public class TaxAuthoritiesType : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AbsId = "AbsId";
            public static readonly string Name = "Name";
            public static readonly string NfTaxId = "NfTaxId";
        }

        private readonly TableAdapterField m_AbsId = new TableAdapterField(FieldsName.AbsId, "Id", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, "Nome", 100);
        private readonly TableAdapterField m_NfTaxId = new TableAdapterField(FieldsName.NfTaxId, "Categoria de imposto", System.Data.DbType.Int32);

        public TaxAuthoritiesType() : base("OSTT", false) { }

        /// <summary>
        /// Exposes the AbsId key under the name Id.
        /// </summary>
        public int Id => m_AbsId.GetInt32();
        public string Name => m_Name.GetString();
        public int NfTaxId => m_NfTaxId.GetInt32();
    }

    /// <summary>Linha de um código de imposto do SAP Business One (tabela STC1): o imposto (STACode), o seu tipo e o sufixo do CST.</summary>
    public class SalesTaxCodesRows : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string STCCode = "STCCode";
            public static readonly string STACode = "STACode";
            public static readonly string STAType = "STAType";
            public static readonly string CstSuffix = "CstSuffix";
            public static readonly string EfctivRate = "EfctivRate";
        }

        /// <summary>
        /// STCCode and STACode together are the key, so each tax within a tax code is one row.
        /// </summary>
        private readonly TableAdapterField m_STCCode = new TableAdapterField(FieldsName.STCCode, "Código de imposto", 8) { Key = true };
        private readonly TableAdapterField m_STACode = new TableAdapterField(FieldsName.STACode, "Imposto", 8) { Key = true };
        private readonly TableAdapterField m_STAType = new TableAdapterField(FieldsName.STAType, "Tipo de imposto", System.Data.DbType.Int32);
        private readonly TableAdapterField m_CstSuffix = new TableAdapterField(FieldsName.CstSuffix, "Sufixo do CST", 3);
        private readonly TableAdapterField m_EfctivRate = new TableAdapterField(FieldsName.EfctivRate, "Alíquota efetiva", System.Data.DbType.Decimal);

        public SalesTaxCodesRows() : base("STC1", false) { }

        public SalesTaxCodesRows(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string STCCode => m_STCCode.GetString();
        public string STACode => m_STACode.GetString();
        public int STAType => m_STAType.GetInt32();
        public string CstSuffix => m_CstSuffix.GetString();
        public decimal EfctivRate => m_EfctivRate.GetDecimal();
    }

    /// <summary>Código de imposto do SAP Business One (tabela OSTC), com o CFOP das entradas e o das saídas.</summary>
    public class TaxCode : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string CfopIn = "CfopIn";
            public static readonly string CfopOut = "CfopOut";
        }

        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", 8) { Key = true };
        private readonly TableAdapterField m_CfopIn = new TableAdapterField(FieldsName.CfopIn, "CFOP de entrada", 4);
        private readonly TableAdapterField m_CfopOut = new TableAdapterField(FieldsName.CfopOut, "CFOP de saída", 4);

        public TaxCode() : base("OSTC", false) { }

        /// <summary>
        /// Both CFOPs are exposed as text, so leading zeros are kept as stored.
        /// </summary>
        public string Code => m_Code.GetString();
        public string CfopIn => m_CfopIn.GetString();
        public string CfopOut => m_CfopOut.GetString();
    }

    /// <summary>Imposto do SAP Business One (tabela OSTA): alíquota e os percentuais da base tributada, outras e isentas.</summary>
    public class SalesTaxAuthorities : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string Rate = "Rate";
            public static readonly string U_Base = "U_Base";
            public static readonly string U_Outros = "U_Outros";
            public static readonly string U_Isento = "U_Isento";
        }

        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", 8) { Key = true };
        private readonly TableAdapterField m_Rate = new TableAdapterField(FieldsName.Rate, "Alíquota", System.Data.DbType.Decimal);
        private readonly TableAdapterField m_U_Base = new TableAdapterField(FieldsName.U_Base, "Base (%)", System.Data.DbType.Decimal);
        private readonly TableAdapterField m_U_Outros = new TableAdapterField(FieldsName.U_Outros, "Outras (%)", System.Data.DbType.Decimal);
        private readonly TableAdapterField m_U_Isento = new TableAdapterField(FieldsName.U_Isento, "Isentas (%)", System.Data.DbType.Decimal);

        public SalesTaxAuthorities() : base("OSTA", false) { }

        public SalesTaxAuthorities(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string Code => m_Code.GetString();
        public decimal Rate => m_Rate.GetDecimal();
        public decimal U_Base => m_U_Base.GetDecimal();
        public decimal U_Outros => m_U_Outros.GetDecimal();
        public decimal U_Isento => m_U_Isento.GetDecimal();
    }

    /// <summary>
    /// Regra da determinação de código de imposto do SAP Business One (tabela OTCD): o código de imposto para um tipo de
    /// transação e uma utilização, limitada por parceiro, item, endereço, depósito e filial (vazio vale para todos).
    /// </summary>
    public class TaxCodeDeterminationRule : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AbsId = "AbsId";
            public static readonly string TransType = "TransType";
            public static readonly string Usage = "Usage";
            public static readonly string CardCode = "CardCode";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Address = "Address";
            public static readonly string WhsCode = "WhsCode";
            public static readonly string BPLId = "BPLId";
            public static readonly string TaxCode = "TaxCode";
        }

        /// <summary>
        /// AbsId is the key, but rules are chosen below by TransType and Usage, never by AbsId.
        /// </summary>
        private readonly TableAdapterField m_AbsId = new TableAdapterField(FieldsName.AbsId, "Id", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, "Tipo de transação", System.Data.DbType.Int32);
        private readonly TableAdapterField m_Usage = new TableAdapterField(FieldsName.Usage, "Utilização", System.Data.DbType.Int32);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Parceiro", 15);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50);
        private readonly TableAdapterField m_Address = new TableAdapterField(FieldsName.Address, "Endereço", 50);
        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, "Depósito", 8);
        /// <summary>
        /// BPLId is an integer, so a rule with no branch holds 0 rather than an empty value;
        /// GetTaxCode treats 0 as any branch.
        /// </summary>
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", System.Data.DbType.Int32);
        private readonly TableAdapterField m_TaxCode = new TableAdapterField(FieldsName.TaxCode, "Código de imposto", 8);

        public TaxCodeDeterminationRule() : base("OTCD", false) { }

        /// <summary>
        /// Only the condition columns and the result are exposed; TransType and Usage serve as
        /// filters by name and have no properties.
        /// </summary>
        public string CardCode => m_CardCode.GetString();
        public string ItemCode => m_ItemCode.GetString();
        public string Address => m_Address.GetString();
        public string WhsCode => m_WhsCode.GetString();
        public int BPLId => m_BPLId.GetInt32();
        public string TaxCode => m_TaxCode.GetString();
    }

    /// <summary>Determina o código de imposto de uma linha pelas regras da empresa (OTCD): vale a regra mais específica que a atende.</summary>
    public class TaxCodeDetermination
    {
        /// <summary>
        /// The company database name, on which the GetAll extension is called to read the rules.
        /// </summary>
        private readonly string _companyDb;

        /// <summary>
        /// The transaction type is fixed per instance; usage and the line's data vary per call.
        /// </summary>
        public TaxCodeDetermination(string companyDb, eTransactionType transType)
        {
            _companyDb = companyDb;
            TransType = transType;
        }

        public eTransactionType TransType { get; }
        /// <summary>
        /// Usage and ItemCode are overwritten at the start of every GetTaxCode call, before the
        /// lookup, so they hold the last call's inputs even when no code is found.
        /// </summary>
        public int Usage { get; private set; }
        public string ItemCode { get; private set; }
        /// <summary>
        /// Null after a call that matched no rule; otherwise the chosen rule's value, which may be
        /// empty.
        /// </summary>
        public string TaxCode { get; private set; }

        /// <summary>
        /// Each call runs GetAll again; this class keeps no rules between calls.
        /// </summary>
        public bool GetTaxCode(int usage, string cardCode, string itemCode, string address, string whsCode, int bplId)
        {
            Usage = usage;
            ItemCode = itemCode;
            // A rule value that is null or empty matches any input; otherwise it must equal the
            // input exactly and case-sensitively, so a null input matches only an empty rule
            // value.
            bool Atende(string valorDaRegra, string valor) => string.IsNullOrEmpty(valorDaRegra) || valorDaRegra == valor;

            // Reads the rules for this TransType and usage and drops any whose filled conditions
            // differ from the line. The rest are ranked by how many of the four text conditions
            // are filled, plus one for a branch. For card C1 and item I1, a rule with only
            // CardCode C1 scores 1, and one with CardCode C1 and ItemCode I1 scores 2 and wins. On
            // a tie OrderByDescending keeps the order GetAll returned, so the first such rule is
            // taken.
            var regra = _companyDb.GetAll<TaxCodeDeterminationRule>(
                    new KeyValuePair<string, object>(TaxCodeDeterminationRule.FieldsName.TransType, (int)TransType),
                    new KeyValuePair<string, object>(TaxCodeDeterminationRule.FieldsName.Usage, usage))
                .Where(r => Atende(r.CardCode, cardCode) && Atende(r.ItemCode, itemCode) && Atende(r.Address, address)
                            && Atende(r.WhsCode, whsCode) && (r.BPLId == 0 || r.BPLId == bplId))
                .OrderByDescending(r => new[] { r.CardCode, r.ItemCode, r.Address, r.WhsCode }.Count(v => !string.IsNullOrEmpty(v)) + (r.BPLId == 0 ? 0 : 1))
                .FirstOrDefault();

            // No matching rule leaves regra null, so TaxCode becomes null.
            TaxCode = regra?.TaxCode;
            // True only for a non-empty code, so a matching rule whose TaxCode is empty also
            // returns false.
            return !string.IsNullOrEmpty(TaxCode);
        }
    }
}
