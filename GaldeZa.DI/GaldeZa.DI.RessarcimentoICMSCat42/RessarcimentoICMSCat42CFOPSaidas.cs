/*
 * Maps one row of the RessarcimentoICMSCat42CFOPSaidas table onto five TableAdapterField columns:
 * Id, EntityId, Cfop, Description and CodLegal. Each public property reads and writes its field
 * directly, so the fields hold all of the row's state. An extra enum-typed property views CodLegal
 * through RessarcimentoICMSCat42CodigoLegalEnum.
 */
using System;
using System.Text;
using Obberel.DI;
using System.Data;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    public class RessarcimentoICMSCat42CFOPSaidas : Obberel.DI.TableAdapter
    {
        #region Estruturas

        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor by the parameterless constructor.
            /// </summary>
            public static readonly string TableName = "RessarcimentoICMSCat42CFOPSaidas";
        }

        /// <summary>
        /// Each column name is the first argument of its matching field below, and
        /// FieldsDescription supplies the second.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntityId = "EntityId";
            public static readonly string Cfop = "Cfop";
            public static readonly string Description = "Description";

            public static readonly string CodLegal = "CodLegal";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntityId = "Entidade";
            public static readonly string Cfop = "CFOP";
            public static readonly string Description = "Descrição";
            public static readonly string CodLegal = "CodLegal";

        }



        #endregion Estruturas

        #region Campos

        private readonly TableAdapterField m_Id
            = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_EntityId
            = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);

        private readonly TableAdapterField m_Cfop
            = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);

        private readonly TableAdapterField m_Description
            = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 400);


        private readonly TableAdapterField m_CodLegal
            = new TableAdapterField(FieldsName.CodLegal, FieldsDescription.CodLegal, DbType.Int32);


        #endregion Campos

        #region Construtores

        public RessarcimentoICMSCat42CFOPSaidas() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// The chained this() runs the base constructor with the table name before CopyBy takes
        /// values from the given instance.
        /// </summary>
        public RessarcimentoICMSCat42CFOPSaidas(RessarcimentoICMSCat42CFOPSaidas pRessarcimentoStCFOPSaidas)
            : this()
        {
            CopyBy(pRessarcimentoStCFOPSaidas);
        }
        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// The getters and setters go straight to the fields, with no extra validation or caching.
        /// </summary>
        public Int32 Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public Int32 EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }

        public String Cfop
        {
            get { return m_Cfop.GetString(); }
            set { m_Cfop.Value = value; }
        }

        public string Description
        {
            get { return m_Description.GetString(); }
            set { m_Description.Value = value; }
        }

        public Int32 CodLegal
        {
            get { return m_CodLegal.GetInt32(); }
            set { m_CodLegal.Value = value; }
        }

        /// <summary>
        /// The getter casts the stored integer directly, so a value with no matching enum member is
        /// still returned as-is. The setter converts through ConvertExtentions.To&lt;Int32&gt; and
        /// stores via CodLegal, so both properties share m_CodLegal.
        /// </summary>
        public RessarcimentoICMSCat42CodigoLegalEnum RessarcimentoICMSCat42CodLegalEnum
        {
            get { return (RessarcimentoICMSCat42CodigoLegalEnum)this.CodLegal; }
            set { this.CodLegal = ConvertExtentions.To<Int32>(value); }
        }

        #endregion Propriedades


    }
}
