/*
 * Maps one row of the PisCofinsF100DocumentSetting table onto typed properties. Each column is a
 * TableAdapterField holding its name, a display label, and either a DbType or a number. Each
 * property reads its field through a typed getter and writes through Value. The nested structs
 * repeat the table name, column names and labels as static strings. Unlike PisCofins1500, this
 * class hooks no events and assigns no defaults, and its copy constructor chains to the default
 * one before calling CopyBy.
 */
using System;

using System.Text;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Inherits CopyBy and field handling from TableAdapter; its base constructor receives true,
    /// where PisCofins1500 passes false.
    /// </summary>
    public class PisCofinsF100DocumentSetting:TableAdapter
    {
        #region Definition Tables

        public struct Definition
        {
            /// <summary>
            /// Equals the literal given to the base constructor, so both need changing together.
            /// </summary>
            public static readonly string TableName = @"PisCofinsF100DocumentSetting";
        }

        /// <summary>
        /// ObjType is listed last here but its field is declared third, so the order of these
        /// constants does not follow the fields.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = @"Id";
            public static readonly string EntityId = @"EntityId";
            public static readonly string ModelId = @"ModelId";
            public static readonly string ModelDescription = @"ModelDescription";
            public static readonly string Cfop = @"Cfop";
            public static readonly string CfopDescription = @"CfopDescription";
            public static readonly string Cst = @"Cst";
            public static readonly string BaseCalcCredId = @"BaseCalcCredId";
            public static readonly string ContribSocialApurId = @"ContribSocialApurId";
            public static readonly string Utilizacao = @"Utilizacao";
            public static readonly string TipoCreditoId = @"TipoCreditoId";

            public static readonly string ConsiderarReceitaBruta = @"ConsiderarReceitaBruta";
            public static readonly string ConsiderarCancelamentoForaPeriodo = @"ConsiderarCancelamentoForaPeriodo";
            public static readonly string ObjType = @"ObjType";
        }

        /// <summary>
        /// Labels equal the second argument of each field constructor; Id's label is Nº here rather
        /// than the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = @"Nº";
            public static readonly string EntityId = @"Entidade";
            public static readonly string ModelId = @"Modelo";
            public static readonly string ModelDescription = @"Modelo (Descrição)";
            public static readonly string Cfop = @"Cfop";
            public static readonly string CfopDescription = @"Cfop (Descrição)";
            public static readonly string Cst = @"Cst";
            public static readonly string BaseCalcCredId = @"Base de Cálculo de Crédito";
            public static readonly string ContribSocialApurId = @"Contribuição Social Apurada";
            public static readonly string Utilizacao = @"Utilização";
            public static readonly string TipoCreditoId = @"Tipo Credito";

            public static readonly string ConsiderarReceitaBruta = @"Considerar Na Receita Bruta";
            public static readonly string ConsiderarCancelamentoForaPeriodo = @"Considerar Cancelamento Fora do Período";
            public static readonly string ObjType = @"Tipo Documento";
        }
        #endregion

        /// <summary>
        /// Only Id uses the longer overload with size and flag arguments.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(@"Id", @"Nº", DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntityId = new TableAdapterField(@"EntityId", @"Entidade", DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(@"ObjType", @"Tipo Documento", DbType.Int32);
        /// <summary>
        /// Text columns use the overload that takes a number: 2 for ModelId and Cst, 6 for Cfop,
        /// and 200 for both descriptions. All of them are read back through GetString.
        /// </summary>
        private TableAdapterField m_ModelId = new TableAdapterField(@"ModelId", @"Modelo", 2);
        private TableAdapterField m_ModelDescription = new TableAdapterField(@"ModelDescription", @"Modelo (Descrição)", 200);
        private TableAdapterField m_Cfop = new TableAdapterField(@"Cfop", @"Cfop", 6);
        private TableAdapterField m_CfopDescription = new TableAdapterField(@"CfopDescription", @"Cfop (Descrição)", 200);
        private TableAdapterField m_Cst = new TableAdapterField(@"Cst", @"Cst", 2);
        /// <summary>
        /// The four Int32 ids stored here are kept as given; nothing in this class looks them up or
        /// checks their range.
        /// </summary>
        private TableAdapterField m_BaseCalcCredId = new TableAdapterField(@"BaseCalcCredId", @"Base de Cálculo de Crédito", DbType.Int32);
        private TableAdapterField m_ContribSocialApurId = new TableAdapterField(@"ContribSocialApurId", @"Contribuição Social Apurada", DbType.Int32);
        private TableAdapterField m_Utilizacao = new TableAdapterField(@"Utilizacao", @"Utilização", DbType.Int32);
        private TableAdapterField m_TipoCreditoId = new TableAdapterField(@"TipoCreditoId", @"Tipo Credito", DbType.Int32);

        /// <summary>
        /// Neither flag is assigned in the constructor, so their starting values come from the
        /// field and TableAdapter, not from this class.
        /// </summary>
        private TableAdapterField m_ConsiderarReceitaBruta = new TableAdapterField(@"ConsiderarReceitaBruta", @"Considerar Na Receita Bruta", DbType.Boolean);
        private TableAdapterField m_ConsiderarCancelamentoForaPeriodo = new TableAdapterField(@"ConsiderarCancelamentoForaPeriodo", @"Considerar Cancelamento Fora do Período", DbType.Boolean);

        /// <summary>
        /// No handlers are attached, so adds and updates of this adapter run no checks defined in
        /// this class.
        /// </summary>
        public PisCofinsF100DocumentSetting()
            : base(@"PisCofinsF100DocumentSetting", true)
        {
        }

        /// <summary>
        /// Chaining to this() runs the base constructor before CopyBy is called with the source
        /// instance.
        /// </summary>
        public PisCofinsF100DocumentSetting(PisCofinsF100DocumentSetting pPisCofinsF100Setting) : this()
        {
            this.CopyBy(pPisCofinsF100Setting);
        }

        #region Properties


        /// <summary>
        /// Properties only convert values: getters use their field's typed Get call, and setters
        /// store the value unchecked.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }

        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }

        /// <summary>
        /// ModelId and Cst are strings, not numbers, so a value with a leading zero keeps it.
        /// </summary>
        public string ModelId
        {
            get { return m_ModelId.GetString(); }
            set { m_ModelId.Value = value; }
        }
        
        public string ModelDescription
        {
            get { return m_ModelDescription.GetString(); }
            set { m_ModelDescription.Value = value; }
        }

        /// <summary>
        /// Cfop is also text, declared with the number 6 on its field.
        /// </summary>
        public string Cfop
        {
            get { return m_Cfop.GetString(); }
            set { m_Cfop.Value = value; }
        }
        
        public string CfopDescription
        {
            get { return m_CfopDescription.GetString(); }
            set { m_CfopDescription.Value = value; }
        }

        public string Cst
        {
            get { return m_Cst.GetString(); }
            set { m_Cst.Value = value; }
        }

        public int BaseCalcCredId
        {
            get { return m_BaseCalcCredId.GetInt32(); }
            set { m_BaseCalcCredId.Value = value; }
        }

        public int ContribSocialApurId
        {
            get { return m_ContribSocialApurId.GetInt32(); }
            set { m_ContribSocialApurId.Value = value; }
        }

        public int Utilizacao
        {
            get { return m_Utilizacao.GetInt32(); }
            set { m_Utilizacao.Value = value; }
        }

        public int TipoCreditoId
        {
            get { return m_TipoCreditoId.GetInt32(); }
            set { m_TipoCreditoId.Value = value; }
        }

        public bool ConsiderarReceitaBruta
        {
            get { return m_ConsiderarReceitaBruta.GetBool(); }
            set { m_ConsiderarReceitaBruta.Value = value; }
        }

        public bool ConsiderarCancelamentoForaPeriodo
        {
            get { return m_ConsiderarCancelamentoForaPeriodo.GetBool(); }
            set { m_ConsiderarCancelamentoForaPeriodo.Value = value; }
        }
        #endregion

    }
}
