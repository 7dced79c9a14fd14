/*
 * Describes one row of the RelationCfopCstSetting table as a TableAdapter subclass. Each column is
 * a TableAdapterField built from a name in FieldsName and a label in FieldsDescription. Each
 * public property reads its field through a typed getter and writes by assigning the field's
 * Value. The default constructor hands the table name from Definition to the base, while the copy
 * constructor fills a new instance from an existing one through CopyBy. The nested structs hold
 * only static strings, which keeps column names and labels in one place.
 */
#region Library
using Obberel.DI;
using Obberel.Utils;
using System;
using System.Data;
#endregion

namespace GaldeZa.DI.RelacaoCfopCst
{
    public class RelationCfopCstSetting : TableAdapter
    {
        #region Construtor
        /// <summary>
        /// Hands Definition.TableName to the base constructor; nothing else is set up here.
        /// </summary>
        public RelationCfopCstSetting()
            : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Chains to the base's parameterless constructor rather than passing Definition.TableName,
        /// then calls CopyBy with the given setting. C# runs the field initializers below before
        /// this body, so every m_ field already exists when CopyBy runs.
        /// </summary>
        public RelationCfopCstSetting(RelationCfopCstSetting setting)
        {
            this.CopyBy(setting);
        }
        #endregion

        #region Atributos
        /// <summary>
        /// Id is the only column built with the overload that takes a DbType, two numbers and two
        /// flags; the other columns use shorter overloads.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        #endregion

        #region Propriedades
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        #endregion

        #region Atributos
        TableAdapterField m_CodigoCfop = new TableAdapterField(FieldsName.CodigoCfop, FieldsDescription.CodigoCfop, 4);
        #endregion

        #region Propriedades
        public string CodigoCfop
        {
            get { return m_CodigoCfop.GetString(); }
            set { m_CodigoCfop.Value = value; }
        }
        #endregion

        #region Atributos
        TableAdapterField m_DescricaoCfop = new TableAdapterField(FieldsName.DescricaoCfop, FieldsDescription.DescricaoCfop, 200);
        #endregion

        #region Propriedades
        public string DescricaoCfop
        {
            get { return m_DescricaoCfop.GetString(); }
            set { m_DescricaoCfop.Value = value; }
        }
        #endregion

        #region Atributos
        TableAdapterField m_cstIcms = new TableAdapterField(FieldsName.CstIcms, FieldsDescription.CstIcms, 4);
        #endregion

        #region Propriedades
        public string CstIcms
        {
            get { return m_cstIcms.GetString(); }
            set { m_cstIcms.Value = value; }
        }
        #endregion

        #region Atributos
        TableAdapterField m_cstIpi = new TableAdapterField(FieldsName.CstIpi, FieldsDescription.CstIpi, 4);
        #endregion

        #region Propriedades
        public string CstIpi
        {
            get { return m_cstIpi.GetString(); }
            set { m_cstIpi.Value = value; }
        }
        #endregion

        #region Atributos
        TableAdapterField m_cstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 4);
        #endregion

        #region Propriedades
        public string CstPis
        {
            get { return m_cstPis.GetString(); }
            set { m_cstPis.Value = value; }
        }
        #endregion

        #region Atributos
        TableAdapterField m_cstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 4);
        #endregion

        #region Propriedades
        public string CstCofins
        {
            get { return m_cstCofins.GetString(); }
            set { m_cstCofins.Value = value; }
        }
        #endregion

        #region Atributos
        /// <summary>
        /// Unlike the text columns, this one uses the DbType-only overload, and its description is
        /// the same string as its name rather than a readable label.
        /// </summary>
        TableAdapterField m_RelationId = new TableAdapterField(FieldsName.RelationCfopCstId, FieldsDescription.RelationCfopCstId, DbType.Int32);
        #endregion

        #region Propriedades
        public int RelationCfopCstId
        {
            get { return m_RelationId.GetInt32(); }
            set { m_RelationId.Value = value; }
        }
        #endregion

        /// <summary>
        /// Struct with only static members, used to hold the table name rather than as a value
        /// type.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "RelationCfopCstSetting";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string CodigoCfop = "CodigoCfop";
            public static readonly string DescricaoCfop = "DescricaoCfop";
            public static readonly string CstIcms = "CstIcms";
            public static readonly string CstIpi = "CstIpi";
            public static readonly string CstPis = "CstPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string RelationCfopCstId = "RelationCfopCstId";
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// Each description string becomes the second argument to the matching
            /// TableAdapterField above.
            /// </summary>
            public static readonly string Id = "Nº";
            public static readonly string CodigoCfop = "CFOP";
            public static readonly string DescricaoCfop = "Descrição CFOP";
            public static readonly string CstIcms = "Cst Icms";
            public static readonly string CstIpi = "Cst Ipi";
            public static readonly string CstPis = "Cst Pis";
            public static readonly string CstCofins = "Cst Cofins";
            public static readonly string RelationCfopCstId = "RelationCfopCstId";
        }
    }
}
