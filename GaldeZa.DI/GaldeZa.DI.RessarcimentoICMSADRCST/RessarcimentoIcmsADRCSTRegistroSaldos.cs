/*
 * Maps one row of the RessarcimentoIcmsADRCSTRegistroSaldos table. Each column is a
 * TableAdapterField held in a private member, and each public property reads it through a typed
 * getter and writes to its Value. FieldsName supplies the column names that both the field
 * declarations and the query code use as keys. GetBySaldos joins these rows to their
 * RessarcimentoIcmsADRCST header and keeps only the rows whose header belongs to the given entity,
 * has Fechado status and covers the period just before pDtInicial.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    public class RessarcimentoIcmsADRCSTRegistroSaldos : TableAdapter
    {
        /// <summary>
        /// Key column. This field and the header link below are the only ones given a
        /// FieldsDescription label; the other fields pass null in that position.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the header's ID. GetBySaldos joins on this column against
        /// RessarcimentoIcmsADRCST.FieldsName.ID.
        /// </summary>
        TableAdapterField m_RessarcimentoIcmsADRCSTId = new TableAdapterField(FieldsName.RessarcimentoIcmsADRCSTId, FieldsDescription.RessarcimentoIcmsADRCSTId, DbType.Int32);
        /// <summary>
        /// Text columns pass a name, a null label and one number, which varies per column: 80 here
        /// and 1 for IndFecop.
        /// </summary>
        TableAdapterField m_CodigoItem = new TableAdapterField(FieldsName.CodigoItem, null, 80);
        TableAdapterField m_DescricaoItem = new TableAdapterField(FieldsName.DescricaoItem, null, 200);
        TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, null, 40);
        TableAdapterField m_CodigoBarras = new TableAdapterField(FieldsName.CodigoBarras, null, 32);
        TableAdapterField m_CodigoNcm = new TableAdapterField(FieldsName.CodigoNcm, null, 20);
        /// <summary>
        /// Decimal columns pass two numbers after DbType.Decimal. AliquotaInterna and the two ICMS
        /// totals use 19 and 2, the four quantities use 19 and 6, and AliqFecop uses 4 and 2.
        /// </summary>
        TableAdapterField m_AliquotaInterna = new TableAdapterField(FieldsName.AliquotaInterna, null, DbType.Decimal,19, 2);
        TableAdapterField m_CodigoCest = new TableAdapterField(FieldsName.CodigoCest, null, 20);
        TableAdapterField m_QtdInicial = new TableAdapterField(FieldsName.QtdInicial, null, DbType.Decimal,19, 6);
        TableAdapterField m_IcmsTotalInicial = new TableAdapterField(FieldsName.IcmsTotalInicial, null, DbType.Decimal,19, 2);
        TableAdapterField m_QtdEntrada = new TableAdapterField(FieldsName.QtdEntrada, null, DbType.Decimal,19, 6);
        TableAdapterField m_QtdSaida = new TableAdapterField(FieldsName.QtdSaida, null, DbType.Decimal, 19, 6);
        TableAdapterField m_QtdFinal = new TableAdapterField(FieldsName.QtdFinal, null, DbType.Decimal, 19, 6);
        TableAdapterField m_IcmsTotalFinal = new TableAdapterField(FieldsName.IcmsTotalFinal, null, DbType.Decimal,19, 2);
        TableAdapterField m_IndFecop = new TableAdapterField(FieldsName.IndFecop, null, 1);
        TableAdapterField m_CodigoANP = new TableAdapterField(FieldsName.CodigoANP, null, 9);
        TableAdapterField m_AliqFecop = new TableAdapterField(FieldsName.AliqFecop, null, DbType.Decimal,4, 2);

        /// <summary>
        /// Binds the adapter to its table by a literal name rather than through a Definition
        /// struct.
        /// </summary>
        public RessarcimentoIcmsADRCSTRegistroSaldos() : base("RessarcimentoIcmsADRCSTRegistroSaldos", false) { }

        /// <summary>
        /// The properties keep no state of their own. Each value lives in the matching
        /// TableAdapterField, so a read returns whatever that field currently holds after a load or
        /// a write.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int RessarcimentoIcmsADRCSTId
        {
            get { return m_RessarcimentoIcmsADRCSTId.GetInt32(); }
            set { m_RessarcimentoIcmsADRCSTId.Value = value; }
        }

        public string CodigoItem
        {
            get { return m_CodigoItem.GetString(); }
            set { m_CodigoItem.Value = value; }
        }

        public string DescricaoItem
        {
            get { return m_DescricaoItem.GetString(); }
            set { m_DescricaoItem.Value = value; }
        }

        public string Unidade
        {
            get { return m_Unidade.GetString(); }
            set { m_Unidade.Value = value; }
        }

        public string CodigoBarras
        {
            get { return m_CodigoBarras.GetString(); }
            set { m_CodigoBarras.Value = value; }
        }

        public string CodigoNcm
        {
            get { return m_CodigoNcm.GetString(); }
            set { m_CodigoNcm.Value = value; }
        }

        public decimal AliquotaInterna
        {
            get { return m_AliquotaInterna.GetDecimal(); }
            set { m_AliquotaInterna.Value = value; }
        }

        public string CodigoCest
        {
            get { return m_CodigoCest.GetString(); }
            set { m_CodigoCest.Value = value; }
        }

        public decimal QtdInicial
        {
            get { return m_QtdInicial.GetDecimal(); }
            set { m_QtdInicial.Value = value; }
        }

        public decimal IcmsTotalInicial
        {
            get { return m_IcmsTotalInicial.GetDecimal(); }
            set { m_IcmsTotalInicial.Value = value; }
        }

        public decimal QtdEntrada
        {
            get { return m_QtdEntrada.GetDecimal(); }
            set { m_QtdEntrada.Value = value; }
        }

        public decimal QtdSaida
        {
            get { return m_QtdSaida.GetDecimal(); }
            set { m_QtdSaida.Value = value; }
        }

        /// <summary>
        /// QtdFinal and IcmsTotalFinal are plain stored values. Nothing in this class derives them
        /// from the initial, entry and exit quantities.
        /// </summary>
        public decimal QtdFinal
        {
            get { return m_QtdFinal.GetDecimal(); }
            set { m_QtdFinal.Value = value; }
        }

        public decimal IcmsTotalFinal
        {
            get { return m_IcmsTotalFinal.GetDecimal(); }
            set { m_IcmsTotalFinal.Value = value; }
        }

        public string IndFecop
        {
            get { return m_IndFecop.GetString(); }
            set { m_IndFecop.Value = value; }
        }

        public string CodigoANP
        {
            get { return m_CodigoANP.GetString(); }
            set { m_CodigoANP.Value = value; }
        }

        public decimal AliqFecop
        {
            get { return m_AliqFecop.GetDecimal(); }
            set { m_AliqFecop.Value = value; }
        }

        /// <summary>
        /// Column names. These strings are the keys passed to each TableAdapterField and to
        /// Collumns in GetBySaldos, so renaming one changes the column it maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsADRCSTId = "RessarcimentoIcmsADRCSTId";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string DescricaoItem = "DescricaoItem";
            public static readonly string Unidade = "Unidade";
            public static readonly string CodigoBarras = "CodigoBarras";
            public static readonly string CodigoNcm = "CodigoNcm";
            public static readonly string AliquotaInterna = "AliquotaInterna";
            public static readonly string CodigoCest = "CodigoCest";
            public static readonly string ObservacaoGeralNota1 = "ObservacaoGeralNota1";
            public static readonly string ObservacaoGeralNota2 = "ObservacaoGeralNota2";
            public static readonly string QtdInicial = "QtdInicial";
            public static readonly string IcmsTotalInicial = "IcmsTotalInicial";
            public static readonly string QtdEntrada = "QtdEntrada";
            public static readonly string QtdSaida = "QtdSaida";
            public static readonly string QtdFinal = "QtdFinal";
            public static readonly string IcmsTotalFinal = "IcmsTotalFinal";
            public static readonly string IndFecop = "IndFecop";
            public static readonly string CodigoANP = "CodigoANP";
            public static readonly string AliqFecop = "AliqFecop";
        }

        /// <summary>
        /// Display labels, paired with FieldsName by member name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsADRCSTId = "RessarcimentoIcmsADRCSTId";
            public static readonly string CodigoItem = "Cod.Item";
            public static readonly string DescricaoItem = "Descrição";
            public static readonly string Unidade = "Unidade";
            public static readonly string CodigoBarras = "Código Barras";
            public static readonly string CodigoNcm = "Codigo.Ncm";
            public static readonly string AliquotaInterna = "Aliquota Interna";
            public static readonly string CodigoCest = "Cest";
            public static readonly string ObservacaoGeralNota1 = "ObservacaoGeral Nota1";
            public static readonly string ObservacaoGeralNota2 = "ObservacaoGeral Nota2";
            public static readonly string QtdInicial = "Qtd.Inicial";
            public static readonly string IcmsTotalInicial = "ICMS.TotalInicial";
            public static readonly string QtdEntrada = "QtdEntrada";
            public static readonly string QtdSaida = "QtdSaida";
            public static readonly string QtdFinal = "Qtd.Final";
            public static readonly string IcmsTotalFinal = "ICMS.TotalFinal";
            public static readonly string IndFecop = "IndiCador Produto sujeito ao FECOP";
            public static readonly string CodigoANP = "Código Conforme tabela ANP";
            public static readonly string AliqFecop = "Alíquota Percentual Fecop";
        }

        /// <summary>
        /// Returns the saldo rows of the closed RessarcimentoIcmsADRCST header for entity pEntity
        /// whose period ends the day before pDtInicial.
        /// </summary>
        public List<RessarcimentoIcmsADRCSTRegistroSaldos> GetBySaldos(int pEntity, DateTime pDtInicial, DateTime pDtFinal)
        {
            // These fresh instances supply the column metadata for both tables. The method reads
            // nothing from the current instance.
            var lRessarcimentoICMSADRCST = DBGaldeZa.CreateObject<RessarcimentoIcmsADRCST>();
            var lRessarcimentoICMSADRCSTRegistroSaldos = DBGaldeZa.CreateObject<RessarcimentoIcmsADRCSTRegistroSaldos>();

            // AddMonths keeps the day number but clamps it to the length of the target month. From
            // the 15th it gives the 15th of the previous month, and from the 31st after a 30-day
            // month it gives the 30th. When pDtInicial is the first of a month, the two values are
            // the first and last days of the previous month.
            DateTime lPrimeiroDiaMesAnterior = pDtInicial.AddMonths(-1);
            DateTime lDiaAnteriorDtInicial = pDtInicial.AddDays(-1);

            // T0 is the saldos table whose rows are returned. T1 is the header table, which enters
            // the query only through the join below.
            var lTableQuery = new TableQuery(lRessarcimentoICMSADRCSTRegistroSaldos, true, "T0");
            var lTableQueryRessarcimentoIcmsADRCST = new TableQuery(lRessarcimentoICMSADRCST, false, "T1");
            // Join condition: the saldo's RessarcimentoIcmsADRCSTId must equal the header's ID, so
            // each saldo row is paired with its own header.
            var lQueryParamNotaSaida = new QueryParam(lRessarcimentoICMSADRCSTRegistroSaldos.Collumns[FieldsName.RessarcimentoIcmsADRCSTId]) { Value1Column = new QueryParam(lRessarcimentoICMSADRCST.Collumns[RessarcimentoIcmsADRCST.FieldsName.ID]) };
            lTableQuery.Joins.Add(new Join(lTableQueryRessarcimentoIcmsADRCST, new WhereCollection(lQueryParamNotaSaida)));

            // All four filters are on T1 columns, so a saldo row is kept only when its header
            // matches every one of them.
            lTableQuery.Where.Add(new QueryParam(lRessarcimentoICMSADRCST.Collumns[RessarcimentoIcmsADRCST.FieldsName.EntidadeId], eCondition.ceEQ, pEntity));
            lTableQuery.Where.Add(new QueryParam(lRessarcimentoICMSADRCST.Collumns[RessarcimentoIcmsADRCST.FieldsName.RessarcimentoStStatusId], eCondition.ceEQ, RessarcimentoICMSADRCSTStatusEnum.Fechado));
            // Both date conditions are equalities, not ranges. A header matches only when its
            // DataInicial and DataFinal are exactly these values, including the time of day
            // carried over from pDtInicial.
            lTableQuery.Where.Add(new QueryParam(lRessarcimentoICMSADRCST.Collumns[RessarcimentoIcmsADRCST.FieldsName.DataInicial], eCondition.ceEQ, lPrimeiroDiaMesAnterior));
            lTableQuery.Where.Add(new QueryParam(lRessarcimentoICMSADRCST.Collumns[RessarcimentoIcmsADRCST.FieldsName.DataFinal], eCondition.ceEQ, lDiaAnteriorDtInicial));
            
            return FillCollection<RessarcimentoIcmsADRCSTRegistroSaldos>(lTableQuery);
        }
    }
}
