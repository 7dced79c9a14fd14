/*
 * Maps the table CiapCfopsEncerramento, where each row links a CFOP code and a description to an
 * entity, through typed properties over TableAdapterField columns. It registers no event handlers,
 * so this file adds no validation or related-row handling. Instances are built either empty or as
 * copies of another instance.
 */
using System.Data;
using Obberel.DI;
using GaldeZa.Dominio;

namespace GaldeZa.DI.Ciap
{
    public class CiapCfopsEncerramento : TableAdapter
    {
        public CiapCfopsEncerramento() : base(Definition.TableName, false) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name and the field objects
        /// exist before CopyBy copies the other instance's values into them.
        /// </summary>
        public CiapCfopsEncerramento(CiapCfopsEncerramento encerramento) : this()
        {
            CopyBy(encerramento);
        }

        public struct Definition
        {
            public static readonly string TableName = "CiapCfopsEncerramento";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Cfop = "Cfop";
            public static readonly string Description = "Description";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Cfop = "CFOP";
            public static readonly string Description = "Descrição";
        }

        /// <summary>
        /// Id is the one column in this class built with the extra integer and flag arguments, the
        /// same way CiapBem builds its ID column.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id,
                    FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId,
                    FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_Cfop =
            new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);

        private readonly TableAdapterField m_Description =
            new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 400);

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// No check here ties EntidadeId to an existing entity or requires it to be non-zero.
        /// </summary>
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public string Cfop
        {
            get { return m_Cfop.GetString(); }
            set { m_Cfop.Value = value; }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }
    }
}
