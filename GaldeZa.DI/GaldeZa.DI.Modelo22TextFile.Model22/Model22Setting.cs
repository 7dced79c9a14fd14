/*
 * Maps one row of the Model22Setting table onto a TableAdapter: an entity id, a date range, a
 * Retificacao flag, a model and a serie. Each property reads and writes a private
 * TableAdapterField built from a FieldsName entry and its FieldsDescription label, so the fields
 * are the only storage. A copy constructor fills a new instance from another one through the base
 * CopyBy.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.Modelo22TextFile.Model22
{
    public class Model22Setting
        : TableAdapter
    {
        #region Fields

        /// <summary>
        /// Field initializers run before any constructor body, so these objects already exist when
        /// the copy constructor calls CopyBy. Id and Entity use the longer overload with an 11 and
        /// two flags, while Model and Serie pass only a number, 2 and 6, after the label.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11,0, true, true);
        private TableAdapterField m_Entity = new TableAdapterField(FieldsName.Entity, FieldsDescription.Entity, DbType.Int32, 11,null , true,false);
        private TableAdapterField m_InitialDate = new TableAdapterField(FieldsName.InitialDate, FieldsDescription.InitialDate, DbType.DateTime );        
        private TableAdapterField m_EndDate = new TableAdapterField(FieldsName.EndDate, FieldsDescription.EndDate, DbType.DateTime );

        private TableAdapterField m_Retificacao = new TableAdapterField(FieldsName.Retificacao, FieldsDescription.Retificacao, DbType.Boolean );


        private TableAdapterField m_Model = new TableAdapterField(FieldsName.Model, FieldsDescription.Model,2);

        private TableAdapterField m_Serie= new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 6);


        #endregion Fields

        #region Definition

        public struct Definition
        {
            /// <summary>
            /// Only the default constructor passes this name to the base constructor; the copy
            /// constructor does not refer to it.
            /// </summary>
            public static readonly string TableName = "Model22Setting";
        }

        #endregion Definition

        #region Fields Name & Description

        public struct FieldsName
        {
            /// <summary>
            /// Column names, each used as the first argument of a TableAdapterField.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string Entity = "Entity";
            public static readonly string InitialDate = "InitialDate";
            public static readonly string EndDate = "EndDate";
            public static readonly string Retificacao = "Retificacao";
            public static readonly string Model = "Model";
            public static readonly string Serie = "Serie";
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// Portuguese labels, each used as the second argument of a TableAdapterField.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string Entity = "Entidade";
            public static readonly string InitialDate = "Data Inicial";
            public static readonly string EndDate = "Data Final";
            public static readonly string Retificacao = "Retificacao";
            public static readonly string Model = "Modelo Fiscal";
            public static readonly string Serie = "Nº de Série";
        }

        #endregion Fields Name & Description

        #region Construtor

        /// <summary>
        /// Construtor de cópia
        /// </summary>
        public Model22Setting(Model22Setting store)
        {
            // The whole copy is delegated to the base CopyBy, with store as its source.
            CopyBy(store);
        }

        /// <summary>
        /// Construtor default
        /// </summary>
        public Model22Setting() : base(Model22Setting.Definition.TableName)
        {
            /* Comentário do método intencionalmente vazio */
        }

        #endregion Construtor

        #region Propriedades

        /// <summary>
        /// Id 
        /// </summary>
        public int Id
        {
            // As in every property here, the getter converts the field's value with the matching
            // Get call and the setter assigns Value.
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        /// <summary>
        /// Id da Entidade
        /// </summary>
        public int Entity
        {
            get => m_Entity.GetInt32();
            set => m_Entity.Value = value;
        }

        /// <summary>
        /// Data Inicial
        /// </summary>
        public DateTime InitialDate
        {
            get => m_InitialDate.GetDateTime();
            set => m_InitialDate.Value = value;
        }
        /// <summary>
        /// Data Final
        /// </summary>
        public DateTime EndDate
        {
            get => m_EndDate.GetDateTime();
            set => m_EndDate.Value = value;
        }

        /// <summary>
        /// Retificacao
        /// </summary>
        public bool Retificacao
        {
            // Read with GetBool, which matches the DbType.Boolean declared for m_Retificacao.
            get => m_Retificacao.GetBool();
            set => m_Retificacao.Value = value;
        }

        /// <summary>
        /// Model
        /// </summary>
        public string Model
        {
            // Model and Serie are strings, and their fields are the ones built with 2 and 6
            // instead of a DbType.
            get => m_Model.GetString();
            set => m_Model.Value = value;
        }

        /// <summary>
        /// Serie
        /// </summary>
        public string Serie
        {
            get => m_Serie.GetString();
            set => m_Serie.Value = value;
        }

        #endregion // Propriedades
    }
}
