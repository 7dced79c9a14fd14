/*
 * Entity for a tax code set up per entity for PIS/COFINS, linking it to a social contribution code
 * and a credit type. Each property reads and writes a TableAdapterField, and the two enum
 * properties are typed views over the same integer fields. Before every add or update,
 * ValidateFields queries the rows that have the same entity and tax code and throws when a
 * different record already holds that code. This keeps a tax code unique within one entity.
 */
using Obberel.DI;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class TaxCodePisCofins : TableAdapter
    {
        /// <summary>
        /// Each field binds a column name, its user-facing caption and a type or length, for
        /// example 20 characters for TaxCode and 256 for its description. The properties below go
        /// only through these fields.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_TaxCode = new TableAdapterField(FieldsName.TaxCode, FieldsDescription.TaxCode, 20);
        private TableAdapterField m_TaxCodeDescription = new TableAdapterField(FieldsName.TaxCodeDescription, FieldsDescription.TaxCodeDescription, 256);
        private TableAdapterField m_ContribuicaoSocialApuradaId = new TableAdapterField(FieldsName.ContribuicaoSocialApuradaId, FieldsDescription.ContribuicaoSocialApuradaId, DbType.Int32);
        private TableAdapterField m_TipoCreditoId = new TableAdapterField(FieldsName.TipoCreditoId, FieldsDescription.TipoCreditoId, DbType.Int32);

        public TaxCodePisCofins() : base(Definition.TableName, false)
        {
            // Both hooks run the same check, so a duplicate cannot arise on insert or by changing
            // the code of an existing row.
            OnBeforeAdd += TaxCodePisCofins_OnBeforeAdd;
            OnBeforeUpdate += TaxCodePisCofins_OnBeforeUpdate;
        }

        private void TaxCodePisCofins_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
        }

        private void TaxCodePisCofins_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
        }

        /// <summary>
        /// Chaining to this() first subscribes the validation handlers, so a copy made here is
        /// checked on add and update like any other instance.
        /// </summary>
        public TaxCodePisCofins(TaxCodePisCofins pTaxCodePisCofins) : this()
        {
            CopyBy(pTaxCodePisCofins);
        }

        private void ValidateFields()
        {
            var taxCodes = DBTaxOne.GetAll<TaxCodePisCofins>(
                new KeyValuePair<string, object>(FieldsName.EntidadeId, EntidadeId),
                new KeyValuePair<string, object>(FieldsName.TaxCode, TaxCode));
            // The Id test leaves out the record itself. Updating Id 5 with code X finds only row 5
            // and passes, while another record reusing X finds row 5 with a different Id and
            // throws. The in-memory test compares TaxCode with ordinal string equality.
            if (taxCodes.Exists(c => c.Id != Id && c.EntidadeId == EntidadeId && c.TaxCode == TaxCode))
            {
                // The query was already filtered on one TaxCode, so Distinct normally leaves a
                // single code, joined with " ," if there are more.
                string nomesTaxCodes = string.Join(" ,", taxCodes.Select(c => c.TaxCode).Distinct());
                throw new Exception($"Não pode haver código de imposto duplicado. O código(s) [{nomesTaxCodes}] de imposto já existe.");
            }
        }




        public struct Definition
        {
            public static readonly string TableName = "TaxCodePisCofins";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TaxCode = "TaxCode";
            public static readonly string TaxCodeDescription = "TaxCodeDescription";
            public static readonly string ContribuicaoSocialApuradaId = "ContribuicaoSocialApuradaId";
            public static readonly string TipoCreditoId = "TipoCreditoId";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string TaxCode = "Código de Imposto";
            public static readonly string TaxCodeDescription = "Código de Imposto (Descrição)";
            public static readonly string ContribuicaoSocialApuradaId = "Código da Cont. Social Apurada";
            public static readonly string TipoCreditoId = "Código de Tipo de Crédito";
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public string TaxCode
        {
            get { return m_TaxCode.GetString(); }
            set { m_TaxCode.Value = value; }
        }

        public string TaxCodeDescription
        {
            get { return m_TaxCodeDescription.GetString(); }
            set { m_TaxCodeDescription.Value = value; }
        }

        public int ContribuicaoSocialApuradaId
        {
            get { return m_ContribuicaoSocialApuradaId.GetInt32(); }
            set { m_ContribuicaoSocialApuradaId.Value = value; }
        }

        /// <summary>
        /// A plain cast with no range check: a stored int that has no matching member still yields
        /// an enum value. The setter stores the value back through To&lt;int&gt;.
        /// </summary>
        public ContribuicaoSocialApuradaEnum ContribuicaoSocialApuradaEnum
        {
            get { return (ContribuicaoSocialApuradaEnum)ContribuicaoSocialApuradaId; }
            set { ContribuicaoSocialApuradaId = value.To<int>(); }
        }

        public int TipoCreditoId
        {
            get { return m_TipoCreditoId.GetInt32(); }
            set { m_TipoCreditoId.Value = value; }
        }

        /// <summary>
        /// The same typed view over TipoCreditoId, whose values are the keys of the TipoCredito
        /// domain.
        /// </summary>
        public TipoCreditoEnum TipoCreditoEnum
        {
            get { return (TipoCreditoEnum)TipoCreditoId; }
            set { TipoCreditoId = value.To<int>(); }
        }
    }
}
