/*
 * Maps two database tables onto the TableAdapter base class and adds a FileHelpers converter for
 * currency text. Each column is a private TableAdapterField built from a column name, a display
 * label and a DbType, with size and scale given for decimals, and a typed property reads or writes
 * that field's Value. CiapBemMovCreditos holds one credit row tied to an asset, an installment and
 * its status. CiapBemTipoMov is a lookup of two-letter movement codes, and it supplies its nine
 * fixed rows to the base class through the OnBeforeLoadValues event. CurrencyConverter strips the
 * "R$" marker from imported text and parses what remains as a decimal.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Obberel.DI;
using Tipos = GaldeZa.Tipos;
using Dominio = GaldeZa.Dominio;
#endregion
namespace GaldeZa.DI.Ciap
{
    /// <summary>
    /// Credit row for one installment of an asset, holding the planned amount, the export-taxed
    /// amount, the period's outgoing total, the appropriation index and the appropriated
    /// installment amount.
    /// </summary>
    public class CiapBemMovCreditos
        : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "CiapBemMovCreditos";
        }

        /// <summary>
        /// Column names used by the adapter. ValorTotalSaidasPeriodo maps to the column
        /// "ValorSaidasPeriodo", so the property name and the stored column name differ, and SQL or
        /// filters must use this constant rather than the property name.
        /// </summary>
        public struct FieldsName
        { 
            public static readonly string ID = "ID";
            public static readonly string CiapBemId = "CiapBemId";
            public static readonly string DataMov = "DataMov";
            public static readonly string EncerramentoId = "EncerramentoId";
            public static readonly string ParcelaId = "ParcelaId";
            public static readonly string ParcelaStatusId = "ParcelaStatusId";
            public static readonly string ValorPrevistoApropriacao = "ValorPrevistoApropriacao";
            public static readonly string ValorTributadoExportacao = "ValorTributadoExportacao";
            public static readonly string ValorTotalSaidasPeriodo = "ValorSaidasPeriodo";
            public static readonly string IndiceApropriacao = "IndiceApropriacao";
            public static readonly string ValorParcelaApropriacao = "ValorParcelaApropriacao";
        }

        /// <summary>
        /// Display labels for each column, kept apart from the column names, so a label can change
        /// without touching the stored schema.
        /// </summary>
        public struct FieldsDescription
        { 
            public static readonly string ID = "ID";
            public static readonly string CiapBemId = "CiapBemId";
            public static readonly string DataMov = "Data";
            public static readonly string EncerramentoId = "EncerramentoId";
            public static readonly string ParcelaId = "Parcela";
            public static readonly string ParcelaStatusId = "Situação Parcela";
            public static readonly string ValorPrevistoApropriacao = "Valor Previsto Apropriação";
            public static readonly string ValorTributadoExportacao = "Valor Tributado Exportação";
            public static readonly string ValorTotalSaidasPeriodo = "Valor Saidas Período";
            public static readonly string IndiceApropriacao = "Índice Apropriação";
            public static readonly string ValorParcelaApropriacao = "Valor da Parcela Apropriação";
        }

        /// <summary>
        /// ID is the only field here built with the longer constructor (size 11, scale 0, two
        /// trailing true flags). The other Int32 fields rely on the short form's defaults.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_CiapBemId = new TableAdapterField(FieldsName.CiapBemId, FieldsDescription.CiapBemId, DbType.Int32);
        private TableAdapterField m_DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, DbType.DateTime);
        private TableAdapterField m_EncerramentoId = new TableAdapterField(FieldsName.EncerramentoId, FieldsDescription.EncerramentoId, DbType.Int32);
        private TableAdapterField m_ParcelaId = new TableAdapterField(FieldsName.ParcelaId, FieldsDescription.ParcelaId, DbType.Int32);
        private TableAdapterField m_ParcelaStatusId = new TableAdapterField(FieldsName.ParcelaStatusId, FieldsDescription.ParcelaStatusId, DbType.Int32);
        private TableAdapterField m_ValorPrevistoApropriacao = new TableAdapterField(FieldsName.ValorPrevistoApropriacao, FieldsDescription.ValorPrevistoApropriacao, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorTributadoExportacao = new TableAdapterField(FieldsName.ValorTributadoExportacao, FieldsDescription.ValorTributadoExportacao, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorTotalSaidasPeriodo = new TableAdapterField(FieldsName.ValorTotalSaidasPeriodo, FieldsDescription.ValorTotalSaidasPeriodo, DbType.Decimal, 19, 2);
        /// <summary>
        /// The index keeps six decimal places, while every money field in this class keeps two.
        /// </summary>
        private TableAdapterField m_IndiceApropriacao = new TableAdapterField(FieldsName.IndiceApropriacao, FieldsDescription.IndiceApropriacao, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorParcelaApropriacao = new TableAdapterField(FieldsName.ValorParcelaApropriacao, FieldsDescription.ValorParcelaApropriacao, DbType.Decimal, 19, 2);
        

        public CiapBemMovCreditos()
            : base(CiapBemMovCreditos.Definition.TableName, false)
        {
           
        }

        public Int32 ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }
        public Int32 CiapBemId
        {
            get { return m_CiapBemId.GetInt32(); }
            set { m_CiapBemId.Value = value; }
        }
        public DateTime DataMov
        {
            get { return m_DataMov.GetDateTime(); }
            set { m_DataMov.Value = value; }
        }
        public Int32 EncerramentoId
        {
            get { return m_EncerramentoId.GetInt32(); }
            set { m_EncerramentoId.Value = value; }
        }
        public Int32 ParcelaId
        {
            get { return m_ParcelaId.GetInt32(); }
            set { m_ParcelaId.Value = value; }
        }
        public Int32 ParcelaStatusId
        {
            get { return m_ParcelaStatusId.GetInt32(); }
            set { m_ParcelaStatusId.Value = value; }
        }
        /// <summary>
        /// Enum view over ParcelaStatusId. Both directions are plain casts on the same stored
        /// field, so setting either property changes the other. An id with no matching enum member
        /// still casts without error.
        /// </summary>
        public CiapBemMovCreditosStatusEnum ParcelaStatusEnum
        {
            get { return (CiapBemMovCreditosStatusEnum)this.ParcelaStatusId; }
            set { this.ParcelaStatusId = (int)value; }
        }
        public Decimal ValorPrevistoApropriacao
        {
            get { return m_ValorPrevistoApropriacao.GetDecimal(); }
            set { m_ValorPrevistoApropriacao.Value = value; }
        }
        public Decimal ValorTributadoExportacao
        {
            get { return m_ValorTributadoExportacao.GetDecimal(); }
            set { m_ValorTributadoExportacao.Value = value; }
        }
        public Decimal ValorTotalSaidasPeriodo
        {
            get { return m_ValorTotalSaidasPeriodo.GetDecimal(); }
            set { m_ValorTotalSaidasPeriodo.Value = value; }
        }
        public Decimal IndiceApropriacao
        {
            get { return m_IndiceApropriacao.GetDecimal(); }
            set { m_IndiceApropriacao.Value = value; }
        }
        public Decimal ValorParcelaApropriacao
        {
            get { return m_ValorParcelaApropriacao.GetDecimal(); }
            set { m_ValorParcelaApropriacao.Value = value; }
        }

        /// <summary>
        /// True only when the appropriated installment amount is strictly positive. For example,
        /// 0.00 or a negative value gives false, and 0.01 gives true.
        /// </summary>
        internal bool WaApropriate()
        {
            return this.ValorParcelaApropriacao > 0;
        }
    }
    /// <summary>
    /// Lookup of movement type codes keyed by a short string Id rather than an integer.
    /// </summary>
    public class CiapBemTipoMov
        : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "CiapBemTipoMov";
        }

        public struct FieldsName
        { 
            public static readonly string Id = "Id";
            public static readonly string Descricao = "Descricao";
        }

        public struct FieldsDescription
        { 
            public static readonly string Id = "Id";
            public static readonly string Descricao = "Descricao";
        }

        /// <summary>
        /// The key is a string of size 3, and every code seeded below uses two letters. Descricao
        /// uses the overload that takes only a length of 100.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.String, 3, 0, true, false);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 100);
        

        public CiapBemTipoMov()
            : base(CiapBemTipoMov.Definition.TableName, false)
        {
            // InicialValue is set before the handler is attached, and the handler then fills
            // InicialValues when the base raises OnBeforeLoadValues.
            this.InicialValue = true;
            
            base.OnBeforeLoadValues += new TableAdapterEventHandler(CiapBemTipoMov_OnBeforeLoadValues);
        }
        /// <summary>
        /// Replaces InicialValues with a new list of nine rows each time the event fires. Each seed
        /// row is a new CiapBemTipoMov whose constructor only subscribes its own handler, so
        /// building the list does not raise the event again.
        /// </summary>
        private void CiapBemTipoMov_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            this.InicialValues = new List<TableAdapter>()
            {
                new CiapBemTipoMov(){Id = "SI", Descricao = "Saldo Inicial de Bens Imobilizados"},
                new CiapBemTipoMov(){Id = "IM", Descricao = "Imobilização de Bem Individual"},
                new CiapBemTipoMov(){Id = "IA", Descricao = "Imobilização em Andamento - Componente"},
                new CiapBemTipoMov(){Id = "CI", Descricao = "Conclusão de Imobilização em Andamento Resultante"},
                new CiapBemTipoMov(){Id = "MC", Descricao = "Imobilização oriunda do Ativo Circulante"},
                new CiapBemTipoMov(){Id = "BA", Descricao = "Baixa do Bem Fim do Período de Apropriação"},
                new CiapBemTipoMov(){Id = "AT", Descricao = "Alienação ou Transferência"},
                new CiapBemTipoMov(){Id = "PE", Descricao = "Extravio, Perecimento ou Deteriorização"},
                new CiapBemTipoMov(){Id = "OT", Descricao = "Outras Saídas do Imobilizado"}
            };
        }

        public String Id
        {
            get { return m_Id.GetString(); }
            set { m_Id.Value = value; }
        }
        public String Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }
    }
}
namespace GaldeZa.DI.Ciap
{
    #region Using
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Linq;
    using System.Globalization;

    using Obberel.DI;
    using FileHelpers;
    using Tipos = GaldeZa.Tipos;
    using Dominio = GaldeZa.Dominio;
    #endregion
    /// <summary>
    /// FileHelpers converter that turns an imported text field into a decimal.
    /// </summary>
    public class CurrencyConverter
        : ConverterBase
    {
        public override Object StringToField(String from)
        {
            // Every "R$" in the text is removed, and the rest is parsed with NumberStyles.Currency
            // under the current culture, so separators follow that culture. For example, "R$ 10"
            // becomes " 10", and the surrounding whitespace allowed by Currency style gives 10.
            // Text that does not parse makes decimal.Parse throw FormatException, and null input
            // throws at Replace.
            decimal parsed = decimal.Parse(from.Replace("R$",""),NumberStyles.Currency);
            return parsed;
        }
    }
}
