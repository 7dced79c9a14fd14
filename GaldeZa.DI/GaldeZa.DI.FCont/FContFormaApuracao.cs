/*
 * Lookup row for the apuração form, keyed by a one-character string code rather than an enum. Id
 * and Description are each backed by one field. The handler subscribed in the constructor seeds
 * two rows, A (Anual) and T (Trimestral), as initial values when OnBeforeLoadValues fires.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.FCont
{
    public class FContFormaApuracao : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "FContFormaApuracao";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Description = "Description";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string Description = "Descrição";
        }
        /// <summary>
        /// Id is a String of length 1, which fits the codes A and T. FContParam.FormaApuracaoId is
        /// declared with the same length.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.String, 1, 0, true, false);
        private TableAdapterField m_Description = new TableAdapterField(FieldsName.Description, FieldsDescription.Description, 100);

        public FContFormaApuracao() : base(Definition.TableName, false)
        {
            // Set before the handler is subscribed. The enum-keyed lookups in this namespace do
            // not set it in their own constructors.
            this.InicialValue = true;
            this.OnBeforeLoadValues += FContFormaApuracao_OnBeforeLoadValues;
        }

        private void FContFormaApuracao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Rebuilt on each firing, so the two codes here are the whole seeded set.
            base.InicialValues = new List<TableAdapter>()
            {
                new FContFormaApuracao() { Id = "A", Description = "Anual" },
                new FContFormaApuracao() { Id = "T", Description = "Trimestral" }                              
            };
        }

        /// <summary>
        /// Runs the default constructor first, so the handler and InicialValue are in place, then
        /// CopyBy copies from the given row.
        /// </summary>
        public FContFormaApuracao(FContFormaApuracao pFContFormaApuracao) : this()
        {
            base.CopyBy(pFContFormaApuracao);
        }

        public String Id
        {
            get
            {
                return this.m_Id.GetString();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public String Description
        {
            get
            {
                return this.m_Description.GetString();
            }
            set
            {
                m_Description.Value = value;
            }
        }
    }
}
