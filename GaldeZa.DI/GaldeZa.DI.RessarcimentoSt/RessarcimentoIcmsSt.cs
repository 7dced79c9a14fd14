/*
 * Maps the header row of an ICMS-ST refund for one entity and period. It carries the status,
 * search start date, inventory link, option flags, and refund totals and balances. The constructor
 * wires three adapter events: after add and after update, it stamps the header ID into every entry
 * and exit line and saves both lists. After select, it reloads both lists by that ID. The lists
 * live in memory beside the header, so changes to them are written only when the header itself is
 * added or updated.
 */
namespace GaldeZa.DI.RessarcimentoSt
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Obberel.DI;

    /// <summary>Cabeçalho do ressarcimento de ICMS-ST de um período da entidade; as linhas são RessarcimentoIcmsStEntradas e RessarcimentoIcmsStSaidas.</summary>
    public class RessarcimentoIcmsSt : TableAdapter
    {
        /// <summary>
        /// Each column name equals its property name, so the two must change together.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string RessarcimentoStStatusId = "RessarcimentoStStatusId";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string DataBuscaInicial = "DataBuscaInicial";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string RemoverItensInventario = "RemoverItensInventario";
            public static readonly string ConsiderarBaseICMSSTUnitarioMenorQueICMSMG = "ConsiderarBaseICMSSTUnitarioMenorQueICMSMG";
            public static readonly string SaldoRessarcimento = "SaldoRessarcimento";
            public static readonly string SaldoRessarcimentoICMS = "SaldoRessarcimentoICMS";
            public static readonly string TotalRessarcimento = "TotalRessarcimento";
            public static readonly string TotalRessarcimentoICMS = "TotalRessarcimentoICMS";
        }

        /// <summary>
        /// This ID is what the lines store as RessarcimentoStId and what the select handler queries
        /// by.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, "ID", DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, "Data inicial", DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, "Data final", DbType.DateTime);
        private readonly TableAdapterField m_RessarcimentoStStatusId = new TableAdapterField(FieldsName.RessarcimentoStStatusId, "Situação", DbType.Int32);

        private readonly TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, "Período de apuração", DbType.Int32);
        private readonly TableAdapterField m_DataBuscaInicial = new TableAdapterField(FieldsName.DataBuscaInicial, "Data inicial da busca das entradas", DbType.DateTime);
        private readonly TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, "Inventário fiscal", DbType.Int32);
        private readonly TableAdapterField m_RemoverItensInventario = new TableAdapterField(FieldsName.RemoverItensInventario, "Remover itens do inventário", DbType.Boolean);
        private readonly TableAdapterField m_ConsiderarBaseICMSSTUnitarioMenorQueICMSMG = new TableAdapterField(FieldsName.ConsiderarBaseICMSSTUnitarioMenorQueICMSMG, "Base ICMS-ST unitária menor que a do ICMS (MG)", DbType.Boolean);
        /// <summary>
        /// The four money fields are declared with 19 and 2, so totals and balances carry two
        /// decimal places.
        /// </summary>
        private readonly TableAdapterField m_SaldoRessarcimento = new TableAdapterField(FieldsName.SaldoRessarcimento, "Saldo do ressarcimento", DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_SaldoRessarcimentoICMS = new TableAdapterField(FieldsName.SaldoRessarcimentoICMS, "Saldo do ressarcimento do ICMS", DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_TotalRessarcimento = new TableAdapterField(FieldsName.TotalRessarcimento, "Total do ressarcimento", DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_TotalRessarcimentoICMS = new TableAdapterField(FieldsName.TotalRessarcimentoICMS, "Total do ressarcimento do ICMS", DbType.Decimal, 19, 2);

        /// <summary>As entradas e as saídas do ressarcimento, gravadas com ele (RessarcimentoStId) e lidas com ele.</summary>
        public RessarcimentoIcmsSt() : base("RessarcimentoIcmsSt", false)
        {
            // Saving lines after the add, not before, lets them take the ID the header holds once
            // it has been added.
            OnAfterAdd += (sender, e) => SalvarLinhas();
            OnAfterUpdate += (sender, e) => SalvarLinhas();
            // After a select, both lists are replaced by a fresh query, so any unsaved in-memory
            // changes to them are lost on re-reading the header.
            OnAfterSelect += (sender, e) =>
            {
                // Only lines whose RessarcimentoStId equals this header's ID are loaded. Lines
                // left with another ID do not come back with this header.
                RessarcimentoIcmsStEntradasList = DBTaxOne.GetAll<RessarcimentoIcmsStEntradas>(new KeyValuePair<string, object>(RessarcimentoIcmsStEntradas.FieldsName.RessarcimentoStId, ID));
                RessarcimentoIcmsStSaidasList = DBTaxOne.GetAll<RessarcimentoIcmsStSaidas>(new KeyValuePair<string, object>(RessarcimentoIcmsStSaidas.FieldsName.RessarcimentoStId, ID));
            };
        }

        /// <summary>
        /// Stamps then saves each list in turn: entries first, then exits.
        /// </summary>
        private void SalvarLinhas()
        {
            // Without this stamp, lines newly placed in the list would be saved with no link to
            // this header and would not come back on the next select.
            RessarcimentoIcmsStEntradasList.ForEach(c => c.RessarcimentoStId = ID);
            SaveLines(RessarcimentoIcmsStEntradasList);
            RessarcimentoIcmsStSaidasList.ForEach(c => c.RessarcimentoStId = ID);
            SaveLines(RessarcimentoIcmsStSaidasList);
        }

        /// <summary>
        /// Both lists start empty, so SalvarLinhas works on a header whose lists were never set.
        /// Setting either to null makes the next add or update throw a NullReferenceException.
        /// </summary>
        public List<RessarcimentoIcmsStEntradas> RessarcimentoIcmsStEntradasList { get; set; } = new List<RessarcimentoIcmsStEntradas>();
        public List<RessarcimentoIcmsStSaidas> RessarcimentoIcmsStSaidasList { get; set; } = new List<RessarcimentoIcmsStSaidas>();
        /// <summary>
        /// An enum view over RessarcimentoStStatusId. Casting an int to an enum in C# accepts any
        /// number, so an unknown stored status comes back as an undefined enum value rather than an
        /// error.
        /// </summary>
        public RessarcimentoStStatusEnum RessarcimentoStStatusEnum { get { return (RessarcimentoStStatusEnum)RessarcimentoStStatusId; } set { RessarcimentoStStatusId = (int)value; } }
        public int PeriodoId { get { return m_PeriodoId.GetInt32(); } set { m_PeriodoId.Value = value; } }
        public DateTime DataBuscaInicial { get { return m_DataBuscaInicial.GetDateTime(); } set { m_DataBuscaInicial.Value = value; } }
        public int InventarioFiscalId { get { return m_InventarioFiscalId.GetInt32(); } set { m_InventarioFiscalId.Value = value; } }
        public bool RemoverItensInventario { get { return m_RemoverItensInventario.GetBoolean(); } set { m_RemoverItensInventario.Value = value; } }
        public bool ConsiderarBaseICMSSTUnitarioMenorQueICMSMG { get { return m_ConsiderarBaseICMSSTUnitarioMenorQueICMSMG.GetBoolean(); } set { m_ConsiderarBaseICMSSTUnitarioMenorQueICMSMG.Value = value; } }
        public decimal SaldoRessarcimento { get { return m_SaldoRessarcimento.GetDecimal(); } set { m_SaldoRessarcimento.Value = value; } }
        public decimal SaldoRessarcimentoICMS { get { return m_SaldoRessarcimentoICMS.GetDecimal(); } set { m_SaldoRessarcimentoICMS.Value = value; } }
        public decimal TotalRessarcimento { get { return m_TotalRessarcimento.GetDecimal(); } set { m_TotalRessarcimento.Value = value; } }
        public decimal TotalRessarcimentoICMS { get { return m_TotalRessarcimentoICMS.GetDecimal(); } set { m_TotalRessarcimentoICMS.Value = value; } }

        /// <summary>
        /// The event handlers read this ID, so it must hold the header's key by the time they run.
        /// </summary>
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public DateTime DataInicial { get { return m_DataInicial.GetDateTime(); } set { m_DataInicial.Value = value; } }
        public DateTime DataFinal { get { return m_DataFinal.GetDateTime(); } set { m_DataFinal.Value = value; } }
        public int RessarcimentoStStatusId { get { return m_RessarcimentoStStatusId.GetInt32(); } set { m_RessarcimentoStStatusId.Value = value; } }
    }
}
