/*
 * Maps one row of the "ProcessDia" table to a typed object and queries that table by entity and
 * status. Each column is a TableAdapterField, built from a column name and a display label kept in
 * the nested structs. The public properties read and write those fields' values. The two query
 * methods build the same filter on entity and status and differ only in returning a DataTable or a
 * list of ProcessDia.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIA
{
    /// <summary>
    /// Inherits its table access from TableAdapter, including GetData, FillCollection and CopyBy,
    /// which the methods below call.
    /// </summary>
    public class ProcessDia : TableAdapter
    {

        #region Fields
        /// <summary>
        /// Each field pairs a column name from FieldsName with a label from FieldsDescription, plus
        /// a DbType or, for text columns, a length; Id alone passes extra size and flag arguments.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id,
            FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId,
            FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Text columns take a length instead of a DbType: 14 here, 100 for Descricao and 30 for
        /// Usuario and Protocolo.
        /// </summary>
        private TableAdapterField m_InscricaoEstadual = new TableAdapterField(FieldsName.InscricaoEstadual,
            FieldsDescription.InscricaoEstadual, 14);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao,
            FieldsDescription.Descricao, 100);
        private TableAdapterField m_Data = new TableAdapterField(FieldsName.Data,
            FieldsDescription.Data, DbType.DateTime);
        private TableAdapterField m_Status = new TableAdapterField(FieldsName.Status,
            FieldsDescription.Status, DbType.Int32);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario,
            FieldsDescription.Usuario, 30);
        private TableAdapterField m_Retificacao = new TableAdapterField(FieldsName.Retificacao,
            FieldsDescription.Retificacao, DbType.Boolean);
        private TableAdapterField m_Responsavel = new TableAdapterField(FieldsName.Responsavel,
            FieldsDescription.Responsavel, DbType.Int32);
        private TableAdapterField m_Protocolo = new TableAdapterField(FieldsName.Protocolo,
            FieldsDescription.Protocolo, 30);
        private TableAdapterField m_DataApresentacao = new TableAdapterField(FieldsName.DataApresentacao,
           FieldsDescription.DataApresentacao, DbType.DateTime);
        #endregion

        #region Definition
        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ProcessDia";
        }

        /// <summary>
        /// Column names as stored in the table; the labels for display live in FieldsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// The column is named "Entidade" while the property and field are named EntidadeId, so
            /// queries written by hand must use "Entidade".
            /// </summary>
            public static readonly string EntidadeId = "Entidade";
            public static readonly string InscricaoEstadual = "InscricaoEstadual";
            public static readonly string Descricao = "Descricao";
            public static readonly string Data = "Data";
            public static readonly string Status = "Status";
            public static readonly string Usuario = "Usuario";
            public static readonly string Retificacao = "Retificacao";
            public static readonly string Responsavel = "Responsavel";
            public static readonly string Protocolo = "Protocolo";
            public static readonly string DataApresentacao = "DataApresentacao";

        }

        /// <summary>
        /// Display labels, matched to FieldsName member by member.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string InscricaoEstadual = "Inscrição Estadual";
            public static readonly string Descricao = "Descrição";
            public static readonly string Data = "Data Importação";
            public static readonly string Status = "Status";
            public static readonly string Usuario = "Usuario";
            public static readonly string Retificacao = "Retificação";
            public static readonly string Responsavel = "Responsável";
            public static readonly string Protocolo = "Protocolo";
            public static readonly string DataApresentacao = "Data Apresentação";
        }

        #endregion    

        public ProcessDia() :
            base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the base is bound to the table name
        /// before CopyBy copies the values from pDiaProcess.
        /// </summary>
        public ProcessDia(ProcessDia pDiaProcess) :
            this()
        {
            CopyBy(pDiaProcess);
        }

        #region Properties
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }

        public string InscricaoEstadual
        {
            get { return m_InscricaoEstadual.GetString(); }
            set { this.m_InscricaoEstadual.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { this.m_Descricao.Value = value; }
        }

        public DateTime Data
        {
            get { return m_Data.GetDateTime(); }
            set { this.m_Data.Value = value; }
        }

        public DateTime DataApresentacao
        {
            get { return m_DataApresentacao.GetDateTime(); }
            set { this.m_DataApresentacao.Value = value; }
        }

        /// <summary>
        /// Stored as an int column; the getter casts the stored int back to DiaProcessStatusType
        /// and the setter converts the enum to int.
        /// </summary>
        public DiaProcessStatusType Status
        {
            get { return (DiaProcessStatusType)m_Status.GetInt32(); ; }
            set { this.m_Status.Value = value.To<int>(); }
        }

        public string Usuario
        {
            get { return m_Usuario.GetString(); ; }
            set { this.m_Usuario.Value = value; }
        }

        public bool Retificacao
        {
            get { return m_Retificacao.GetBoolean(); }
            set { this.m_Retificacao.Value = value; }
        }

        public int Responsavel
        {
            get { return m_Responsavel.GetInt32(); }
            set { this.m_Responsavel.Value = value; }
        }

        public string Protocolo
        {
            get { return m_Protocolo.GetString(); }
            set { this.m_Protocolo.Value = value; }
        }

        /// <summary>
        /// Not backed by a TableAdapterField, so it is not one of the columns this class declares.
        /// </summary>
        public MemoryStream File { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Filters on both columns at once, so only rows matching the entity and the status are
        /// returned; GetBy applies the same filter.
        /// </summary>
        public DataTable GetByEntity(int pEntidade, DiaProcessStatusType? pStatus)
        {
            TableQuery query = new TableQuery(this, false);
            query.Where.Add(new QueryParam(this.m_EntidadeId, pEntidade));
            // pStatus is nullable and is converted with To<int> before it becomes the status
            // parameter.
            query.Where.Add(new QueryParam(this.m_Status, pStatus.To<int>()));

            return GetData(query);
        }

        /// <summary>
        /// Builds the same query as GetByEntity but has FillCollection map each row to a ProcessDia
        /// instead of returning the raw DataTable.
        /// </summary>
        public List<ProcessDia> GetBy(int pEntidade, DiaProcessStatusType? pStatus)
        {
            TableQuery query = new TableQuery(this, false);
            query.Where.Add(new QueryParam(this.m_EntidadeId, pEntidade));
            query.Where.Add(new QueryParam(this.m_Status, pStatus.To<int>()));

            return FillCollection<ProcessDia>(query);
        }


        #endregion 
    }
}
