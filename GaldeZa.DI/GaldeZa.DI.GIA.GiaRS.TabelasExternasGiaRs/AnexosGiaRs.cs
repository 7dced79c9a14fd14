/*
 * Maps one row of the AnexosGiaRs table onto typed properties through the TableAdapter base. Each
 * column is a private TableAdapterField built from a name in FieldsName and a label in
 * FieldsDescription. Every public property reads from or writes to one of those fields, so the
 * fields hold the row's values and the properties add no state of their own. TipoAnexoGIA and
 * TipoAnexoGIAEnum are two views over the same field.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs
{
    public class AnexosGiaRs : TableAdapter
    {
        /// <summary>
        /// The table name comes from the nested Definition struct, so renaming the table means
        /// changing only that one string.
        /// </summary>
        public AnexosGiaRs() : base(AnexosGiaRs.Definition.TableName, false)
        {

        }
        /// <summary>
        /// Id is the only field built with the extra numeric and boolean arguments; the other
        /// integer fields pass only a DbType, and the string fields pass a single number in place
        /// of a DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 1, true, true);
        private readonly TableAdapterField m_DetalheCodigo = new TableAdapterField(FieldsName.DetalheCodigo, FieldsDescription.DetalheCodigo, 4);
        private readonly TableAdapterField m_DescricaoCodigo = new TableAdapterField(FieldsName.DescricaoCodigo, FieldsDescription.DescricaoCodigo, 4000);
        private readonly TableAdapterField m_DetalhamentoId = new TableAdapterField(FieldsName.DetalhamentoId, FieldsDescription.DetalhamentoId, DbType.Int32);
        private readonly TableAdapterField m_CodigoNcm = new TableAdapterField(FieldsName.CodigoNcm, FieldsDescription.CodigoNcm, 12);
        private readonly TableAdapterField m_CodigoCfop = new TableAdapterField(FieldsName.CodigoCfop, FieldsDescription.CodigoCfop, 4);
        private readonly TableAdapterField m_DescricaoCfop = new TableAdapterField(FieldsName.DescricaoCfop, FieldsDescription.DescricaoCfop, 200);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// The column name here is TipoAnexoGIA, not TipoAnexoGiaId. Both the TipoAnexoGIA and
        /// TipoAnexoGIAEnum properties go through this one field, so setting either one changes
        /// what the other returns.
        /// </summary>
        private readonly TableAdapterField m_TipoAnexoGiaId = new TableAdapterField(FieldsName.TipoAnexoGIA, FieldsDescription.TipoAnexoGIA, DbType.Int32);

        /// <summary>
        /// Like every property in this class, the getter and setter only forward to the backing
        /// field, so how a stored value is converted to int or string is decided by
        /// TableAdapterField.
        /// </summary>
        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public int DetalhamentoId
        {
            get
            {
                return m_DetalhamentoId.GetInt32();
            }
            set
            {
                m_DetalhamentoId.Value = value;
            }
        }

        public int TipoAnexoGIA
        {
            get
            {
                return m_TipoAnexoGiaId.GetInt32();
            }
            set
            {
                m_TipoAnexoGiaId.Value = value;
            }
        } 
        public string DetalheCodigo
        {
            get
            {
                return m_DetalheCodigo.GetString();
            }
            set
            {
                m_DetalheCodigo.Value = value;
            }
        }

        public string DescricaoCodigo
        {
            get
            {
                return m_DescricaoCodigo.GetString();
            }
            set
            {
                m_DescricaoCodigo.Value = value;
            }
        }
        /// <summary>
        /// Casts the stored integer to TipoAnexoEnum and back. C# does not check such casts, so an
        /// integer with no matching member comes back as an unnamed enum value instead of failing.
        /// </summary>
        public TipoAnexoEnum TipoAnexoGIAEnum
        {
            get
            {
                return (TipoAnexoEnum)m_TipoAnexoGiaId.GetInt32();
            }
            set
            {
                m_TipoAnexoGiaId.Value = (Int32)value;
            }
        }
        public int EntidadeId
        {
            get
            {
                return m_EntidadeId.GetInt32();
            }
            set
            {
                m_EntidadeId.Value = value;
            }
        }

        public string CodigoNcm
        {
            get
            {
                return m_CodigoNcm.GetString();
            }
            set
            {
                m_CodigoNcm.Value = value;
            }
        }

        public string CodigoCfop
        {
            get
            {
                return m_CodigoCfop.GetString();
            }
            set
            {
                m_CodigoCfop.Value = value;
            }
        }

        public string DescricaoCfop
        {
            get
            {
                return m_DescricaoCfop.GetString();
            }
            set
            {
                m_DescricaoCfop.Value = value;
            }
        }


        /// <summary>
        /// Holds the table name that is passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "AnexosGiaRs";
        }


        /// <summary>
        /// Column names used to build each field; changing a string here changes which column the
        /// matching property maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DetalheCodigo = "DetalheCodigo";
            public static readonly string DescricaoCodigo = "DescricaoCodigo";
            public static readonly string DetalhamentoId = "DetalhamentoId";
            public static readonly string TipoAnexoGIA = "TipoAnexoGIA";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CodigoNcm = "CodigoNcm";
            public static readonly string CodigoCfop = "CodigoCfop";
            public static readonly string DescricaoCfop = "DescricaoCfop";
        }

        /// <summary>
        /// Labels paired with each field, kept apart from the column names. The two can differ, as
        /// for DetalhamentoId, whose label is Descrição.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string DetalheCodigo = "Código GIA";
            public static readonly string DescricaoCodigo = "Descrição GIA";
            public static readonly string DetalhamentoId = "Descrição";
            public static readonly string TipoAnexoGIA = "Tipo Anexo GIA";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string CodigoNcm = "Código NCM";
            public static readonly string CodigoCfop = "Código CFOP";
            public static readonly string DescricaoCfop = "Descrição CFOP";
        }
    }
}
