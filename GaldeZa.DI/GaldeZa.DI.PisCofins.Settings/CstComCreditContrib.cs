/*
 * Maps the CstComCreditContrib table to typed properties, each backed by a TableAdapterField that
 * holds its column name, display caption and type. GetBy does not read this table: it builds one
 * unsaved row per fixed CST code for an entity, with the description taken from that entity's
 * company database.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using Obberel.DI.B1;
    using Obberel.DI.B1.Helpers;
    using Obberel.DI.B1.NotaFiscal;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using GaldeZa.DI.Entidades;
    using static GaldeZa.DI.PisCofins.Settings.CstComCreditContrib;

    public class CstComCreditContrib : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "CstComCreditContrib";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CstId = "CstId";
            public static readonly string CstName = "CstName";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string CstId = "CST";
            public static readonly string Cst = "CST (Descrição)";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_CstId = new TableAdapterField(FieldsName.CstId, FieldsDescription.CstId, 10);
        private readonly TableAdapterField m_CstName = new TableAdapterField(FieldsName.CstName, FieldsDescription.Cst, 400);

        public CstComCreditContrib() : base(Definition.TableName, true) { }

        /// <summary>
        /// Runs this() first so the base table and fields are set up before CopyBy fills them from
        /// pCstContrib.
        /// </summary>
        public CstComCreditContrib(CstComCreditContrib pCstContrib) : this() { this.CopyBy(pCstContrib); }

        public Int32 Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public Int32 EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public String CstId { get => m_CstId.GetString(); set => m_CstId.Value = value; }
        public String CstName { get => m_CstName.GetString(); set => m_CstName.Value = value; }

        public static IEnumerable<CstComCreditContrib> GetBy(Int32 entityId)
        {
            // The order of this array is the order of the returned rows, and as no code repeats,
            // each one becomes exactly one dictionary key.
            String[] taxCodes = new[] { "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66" };
            Entidade entity = DBTaxOne.GetByKey<Entidade>(entityId, "Entidade");
            var cstNames = new Dictionary<String, String>();

            // Runs one query per code, fourteen in all, against the entity's CompanyDb before
            // anything is returned; a code with no matching row stores null, so its CstName comes
            // out null.
            foreach (String taxCode in taxCodes)
            {
                cstNames[taxCode] = B1Helper.GetAll<NotaFiscalCstCode>(entity.CompanyDb,
                    new KeyValuePair<String, Object>(NotaFiscalCstCode.FieldsName.CODE, taxCode)
                ).FirstOrDefault()?.Descr;
            }

            // Select is lazy, so each enumeration builds fresh objects, but the descriptions are
            // fixed in cstNames. Id stays at its default, and the indexer always finds its key.
            return taxCodes.Select(cstId => new CstComCreditContrib() { CstId = cstId, EntidadeId = entityId, CstName = cstNames[cstId] });
        }
    }
}
