using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI.B1.Documents;
using Obberel.DI.SqlDialects;

namespace Obberel.DI.B1.SalesTaxCode
{
    /// <summary>Linha do código de imposto do SAP Business One (tabela STC1): a autoridade (STACode) de cada tipo de imposto (STAType) e o sufixo do CST.</summary>
    public class SalesTaxCodesRows : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string STCCode = "STCCode";
            public static readonly string STACode = "STACode";
            public static readonly string STAType = "STAType";
            public static readonly string CstSuffix = "CstCode";
        }

        private readonly TableAdapterField m_STCCode = new TableAdapterField(FieldsName.STCCode, "Código de imposto", 8) { Key = true };
        private readonly TableAdapterField m_STACode = new TableAdapterField(FieldsName.STACode, "Autoridade", 8) { Key = true };
        private readonly TableAdapterField m_STAType = new TableAdapterField(FieldsName.STAType, "Tipo de imposto", DbType.Int32);
        private readonly TableAdapterField m_CstSuffix = new TableAdapterField(FieldsName.CstSuffix, "CST", 3);

        public SalesTaxCodesRows() : base("STC1", false) { }

        public SalesTaxCodesRows(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string STCCode => m_STCCode.GetString();
        public string STACode => m_STACode.GetString();
        public int STAType => m_STAType.GetInt32();
        public string CstSuffix => m_CstSuffix.GetString();
    }

    /// <summary>Autoridade de imposto (tabela OSTA): a alíquota e as parcelas da base (tributada, isenta, outras) dos campos de usuário.</summary>
    public class SalesTaxAuthorities : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string Rate = "Rate";
            public static readonly string U_Base = "U_Base";
            public static readonly string U_Isento = "U_Isento";
            public static readonly string U_Outros = "U_Outros";
        }

        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", 8) { Key = true };
        private readonly TableAdapterField m_Rate = new TableAdapterField(FieldsName.Rate, "Alíquota", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_U_Base = new TableAdapterField(FieldsName.U_Base, "Base", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_U_Isento = new TableAdapterField(FieldsName.U_Isento, "Isento", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_U_Outros = new TableAdapterField(FieldsName.U_Outros, "Outros", DbType.Decimal, 19, 6);

        public SalesTaxAuthorities() : base("OSTA", false) { }

        public SalesTaxAuthorities(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string Code => m_Code.GetString();
        public decimal Rate => m_Rate.GetDecimal();
        public decimal U_Base => m_U_Base.GetDecimal();
        public decimal U_Isento => m_U_Isento.GetDecimal();
        public decimal U_Outros => m_U_Outros.GetDecimal();
    }

    /// <summary>Tipo de autoridade de imposto (tabela OSTT), ligado à categoria de imposto da nota (NfTaxId).</summary>
    public class TaxAuthoritiesType : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string AbsId = "AbsId";
            public static readonly string NfTaxId = "NfTaxId";
        }

        private readonly TableAdapterField m_AbsId = new TableAdapterField(FieldsName.AbsId, "Código", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_NfTaxId = new TableAdapterField(FieldsName.NfTaxId, "Categoria de imposto", DbType.Int32);

        public TaxAuthoritiesType() : base("OSTT", false) { }

        public int Id => m_AbsId.GetInt32();
        public int NfTaxId => m_NfTaxId.GetInt32();
    }

    /// <summary>
    /// Determinação do código de imposto do SAP Business One (OTCD e suas linhas TCD2): entre as regras do lado da operação,
    /// vale a que casa com mais chaves (utilização, parceiro, item, endereço, depósito, filial); chave vazia na regra casa com qualquer valor.
    /// </summary>
    public class TaxCodeDetermination
    {
        private static readonly string[] Chaves = { "Usage", "CardCode", "ItemCode", "Address", "WhsCode", "BPLId" };
        private readonly string _companyDb;
        private readonly eTransactionType _transactionType;

        public TaxCodeDetermination(string companyDb, eTransactionType transactionType)
        {
            _companyDb = companyDb;
            _transactionType = transactionType;
        }

        public string TaxCode { get; private set; }
        public int Usage { get; private set; }
        public string ItemCode { get; private set; }

        public bool GetTaxCode(int usage, string cardCode, string itemCode, string address, string whsCode, int bplId)
        {
            Usage = usage;
            ItemCode = itemCode;
            var valores = new[] { usage.ToString(), cardCode, itemCode, address, whsCode, bplId.ToString() };
            var sql = $"SELECT {string.Join(", ", Chaves.Select(c => c.Quote()))}, {"TaxCode".Quote()} FROM {_companyDb.TblFullName("TCD2")} " +
                      $"WHERE {"DocType".Quote()} = {(int)_transactionType}";
            var regras = Connection.Instance.Query(sql, r => Enumerable.Range(0, Chaves.Length + 1).Select(i => r[i]?.ToString() ?? string.Empty).ToArray());
            TaxCode = Escolher(regras, valores);
            return !string.IsNullOrEmpty(TaxCode);
        }

        /// <summary>O código da regra que casa com mais chaves; nenhum quando nenhuma casa.</summary>
        public static string Escolher(IEnumerable<string[]> regras, string[] valores)
        {
            return regras
                .Where(r => Enumerable.Range(0, valores.Length).All(i => string.IsNullOrEmpty(r[i]) || r[i] == (valores[i] ?? string.Empty)))
                .OrderByDescending(r => Enumerable.Range(0, valores.Length).Count(i => !string.IsNullOrEmpty(r[i])))
                .Select(r => r[valores.Length])
                .FirstOrDefault(c => !string.IsNullOrEmpty(c));
        }
    }
}
