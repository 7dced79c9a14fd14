/*
 * Maps rows of the RessarcimentoIcmsCat42RegistroSaldos table, which hold per-item ICMS Cat42
 * balances, through the TableAdapter base. Each column is a TableAdapterField kept in a private
 * field, and the public properties read it through typed getters and write the raw value back.
 * Column names come from FieldsName, so the field declarations and the query share one set of
 * strings. GetBySaldos joins this table to RessarcimentoIcmsCat42 and returns one entity's balance
 * rows from closed records whose whole period lies in the month before the given start date.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Obberel.DI;
namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    /// <summary>
    /// Each row is identified by ID, and RessarcimentoIcmsCat42Id links it to its parent record;
    /// GetBySaldos joins on that link.
    /// </summary>
    public class RessarcimentoIcmsCat42RegistroSaldos : TableAdapter
    {

        /// <summary>
        /// ID is the only field built with the two trailing true flags and a length of 11; of the
        /// other fields, only the parent id also passes a description, and the rest pass null.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true); 
        TableAdapterField m_RessarcimentoIcmsCat42Id = new TableAdapterField(FieldsName.RessarcimentoIcmsCat42Id, FieldsDescription.RessarcimentoIcmsCat42Id, DbType.Int32); 
        /// <summary>
        /// Text columns take a maximum length as the last argument, for example 200 for the
        /// description and 20 for the NCM and CEST codes.
        /// </summary>
        TableAdapterField m_CodigoItem = new TableAdapterField(FieldsName.CodigoItem, null, 80); 
        TableAdapterField m_DescricaoItem = new TableAdapterField(FieldsName.DescricaoItem, null, 200); 
        TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, null, 40); 
        TableAdapterField m_CodigoBarras = new TableAdapterField(FieldsName.CodigoBarras, null, 32); 
        TableAdapterField m_CodigoNcm = new TableAdapterField(FieldsName.CodigoNcm, null, 20); 
        /// <summary>
        /// Decimal columns take two numbers after the type: the quantities are declared with 19, 6,
        /// and the rate and ICMS totals with 19, 2.
        /// </summary>
        TableAdapterField m_AliquotaInterna = new TableAdapterField(FieldsName.AliquotaInterna, null, DbType.Decimal, 19, 2); 
        TableAdapterField m_CodigoCest = new TableAdapterField(FieldsName.CodigoCest, null, 20); 
        /// <summary>
        /// Initial and final balances are each stored as a quantity plus an ICMS total; nothing in
        /// this class derives one value from another.
        /// </summary>
        TableAdapterField m_QtdInicial = new TableAdapterField(FieldsName.QtdInicial, null, DbType.Decimal, 19, 6); 
        TableAdapterField m_IcmsTotalInicial = new TableAdapterField(FieldsName.IcmsTotalInicial, null, DbType.Decimal, 19, 2); 
        TableAdapterField m_QtdFinal = new TableAdapterField(FieldsName.QtdFinal, null, DbType.Decimal, 19, 6); 
        TableAdapterField m_IcmsTotalFinal = new TableAdapterField(FieldsName.IcmsTotalFinal, null, DbType.Decimal, 19, 2); 
        /// <summary>
        /// The table name is passed as a literal, so renaming the class does not rename the table.
        /// </summary>
        public RessarcimentoIcmsCat42RegistroSaldos() : base("RessarcimentoIcmsCat42RegistroSaldos", false)
        {
        }
        /// <summary>
        /// Every property follows this pattern: the getter converts the stored value with a typed
        /// Get call, and the setter stores the value as given. The column's type and length are
        /// whatever its field declares.
        /// </summary>
        public Int32 ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public Int32 RessarcimentoIcmsCat42Id
        {
            get { return m_RessarcimentoIcmsCat42Id.GetInt32(); }
            set { m_RessarcimentoIcmsCat42Id.Value = value; }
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

        public Decimal AliquotaInterna
        {
            get { return m_AliquotaInterna.GetDecimal(); }
            set { m_AliquotaInterna.Value = value; }
        }

        public string CodigoCest
        {
            get { return m_CodigoCest.GetString(); }
            set { m_CodigoCest.Value = value; } 
        }

        public Decimal QtdInicial
        {
            get { return m_QtdInicial.GetDecimal(); }
            set { m_QtdInicial.Value = value; }
        }

        public Decimal IcmsTotalInicial
        {
            get { return m_IcmsTotalInicial.GetDecimal(); }
            set { m_IcmsTotalInicial.Value = value; }
        }

        public Decimal QtdFinal
        {
            get { return m_QtdFinal.GetDecimal(); }
            set { m_QtdFinal.Value = value; }
        }

        public Decimal IcmsTotalFinal
        {
            get { return m_IcmsTotalFinal.GetDecimal(); }
            set { m_IcmsTotalFinal.Value = value; }
        }
        /// <summary>
        /// Returns balance rows from closed RessarcimentoIcmsCat42 records of entity pEntity for
        /// the month before pDtInicial, filled from the joined query with one object per row.
        /// </summary>
        public List<RessarcimentoIcmsCat42RegistroSaldos> GetBySaldos(int pEntity, DateTime pDtInicial, DateTime pDtFinal)
        {
            // Fresh instances from DBTaxOne are used only as column sources for the query, so this
            // instance's own field values play no part in it.
            var rRessarcimentoCat42 = DBTaxOne.CreateObject<RessarcimentoIcmsCat42>();
            var rSaldos = DBTaxOne.CreateObject<RessarcimentoIcmsCat42RegistroSaldos>();

            // The window runs from one month before pDtInicial to the day before it. A pDtInicial
            // on the 1st of a month gives the 1st through the last day of the previous month. A
            // pDtInicial on March 31 gives February 28 or 29, because AddMonths clamps to the
            // shorter month, through March 30. Any time of day on pDtInicial carries into both
            // bounds.
            var pDtInicialNota = pDtInicial.AddMonths(-1);
            var pDtFinalNota = pDtInicial.AddDays(-1);


            // T0 and T1 alias the balance table and the parent table; the filters below refer to
            // T1 columns through rRessarcimentoCat42's Collumns.
            TableQuery lQuerySaldos = new TableQuery(rSaldos, true, "T0");
            TableQuery lQueryNotas = new TableQuery(rRessarcimentoCat42, false, "T1");

            // The join condition pairs the balance row's parent id with the parent's ID, by
            // setting the second operand to a column instead of a value.
            QueryParam lParamJoin = new QueryParam(rSaldos.Collumns[RessarcimentoIcmsCat42RegistroSaldos.FieldsName.RessarcimentoIcmsCat42Id]);
            lParamJoin.Value1Column = new QueryParam(rRessarcimentoCat42.Collumns[RessarcimentoIcmsCat42.FieldsName.ID]);

            lQuerySaldos.Joins.Add(new Join(lQueryNotas, new WhereCollection(lParamJoin)));

            // Only records of entity pEntity in status Fechado qualify; records in any other
            // status are left out.
            lQuerySaldos.Where.Add(new QueryParam(rRessarcimentoCat42.Collumns[RessarcimentoIcmsCat42.FieldsName.EntidadeId], eCondition.Equal, pEntity));
            lQuerySaldos.Where.Add(new QueryParam(rRessarcimentoCat42.Collumns[RessarcimentoIcmsCat42.FieldsName.RessarcimentoStStatusId], eCondition.Equal, RessarcimentoICMSCat42StatusEnum.Fechado));
            // Both period bounds must fall inside the window, with DataInicial no earlier than its
            // start and DataFinal no later than its end. A record whose period reaches past either
            // edge is excluded, even if it overlaps the month.
            lQuerySaldos.Where.Add(new QueryParam(rRessarcimentoCat42.Collumns[RessarcimentoIcmsCat42.FieldsName.DataInicial], eCondition.GreaterThanOrEqual, pDtInicialNota));
            lQuerySaldos.Where.Add(new QueryParam(rRessarcimentoCat42.Collumns[RessarcimentoIcmsCat42.FieldsName.DataFinal], eCondition.LessThanOrEqual, pDtFinalNota));
            



            // FillCollection runs the joined query and materialises each result row as a
            // RessarcimentoIcmsCat42RegistroSaldos.
            return FillCollection<RessarcimentoIcmsCat42RegistroSaldos>(lQuerySaldos);

        }

        /// <summary>
        /// These are column names, referenced both by the field declarations above and by
        /// GetBySaldos through Collumns lookups.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsCat42Id = "RessarcimentoIcmsCat42Id";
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
        }


        /// <summary>
        /// These are display captions. Only ID and RessarcimentoIcmsCat42Id are passed to field
        /// constructors above.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsCat42Id = "RessarcimentoIcmsCat42Id";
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
            public static readonly string QtdFinal = "Qtd.Final";
            public static readonly string IcmsTotalFinal = "ICMS.TotalFinal";
        }
    }
}
