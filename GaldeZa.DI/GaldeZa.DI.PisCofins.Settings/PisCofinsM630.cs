/*
 * Maps one row of the PisCofinsM630 table onto typed C# properties by building on TableAdapter.
 * Each column is described once by a name constant and a display label, paired into a
 * TableAdapterField, and read or written through a property that converts to and from the field's
 * Value. The copy constructor runs the default constructor first, then CopyBy. A static helper
 * pairs a subset of column names with their labels for spreadsheet use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using Obberel.DI;
using Obberel.DI.Integracao;
using GaldeZa.DI.PisCofins.CrediPar;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM630 : TableAdapter
    {
        /// <summary>
        /// Holds the table name passed to the base constructor, so every instance targets the same
        /// table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM630";
        }

        /// <summary>
        /// Column names used both to build the fields and as keys in ObterColunasExcel. They are
        /// static readonly rather than const, so they cannot appear in switch case labels or
        /// attribute arguments.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string ValorVenda = "ValorVenda";
            public static readonly string ValorNaoRecebido = "ValorNaoRecebido";
            public static readonly string ValorContribDiferida = "ValorContribDiferida";
            public static readonly string ValorCreditoDiferido = "ValorCreditoDiferido";
            public static readonly string CodigoTipoCredito = "CodigoTipoCredito";
            public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
            public static readonly string CodigoContribSocial = "CodigoContribSocial";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Display labels paired with the names above. PisCofinsM610Id has no separate label and
        /// reuses its column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string Cnpj = "CNPJ da pessoa jurídica de direito público";
            public static readonly string ValorVenda = "Valor Total das vendas no período";
            public static readonly string ValorNaoRecebido = "Valor Total não recebido no período";
            public static readonly string ValorContribDiferida = "Valor da Contribuição diferida no período";
            public static readonly string ValorCreditoDiferido = "Valor do Crédito diferido no período";
            public static readonly string CodigoTipoCredito = "Código de Tipo de Crédito diferido no período";
            public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
            public static readonly string CodigoContribSocial = "Código Contrib. Social";
            public static readonly string GeradoAutomatico = "Gerado Automático";
        }

        /// <summary>
        /// Only Id is built with the longer overload. Every other numeric, date and boolean column
        /// passes just a name, a label and a DbType. Cnpj passes a number in place of a DbType.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 20);
        TableAdapterField m_ValorVenda = new TableAdapterField(FieldsName.ValorVenda, FieldsDescription.ValorVenda, DbType.Decimal);
        TableAdapterField m_ValorNaoRecebido = new TableAdapterField(FieldsName.ValorNaoRecebido, FieldsDescription.ValorNaoRecebido, DbType.Decimal);
        TableAdapterField m_ValorContribDiferida = new TableAdapterField(FieldsName.ValorContribDiferida, FieldsDescription.ValorContribDiferida, DbType.Decimal);
        TableAdapterField m_ValorCreditoDiferido = new TableAdapterField(FieldsName.ValorCreditoDiferido, FieldsDescription.ValorCreditoDiferido, DbType.Decimal);
        TableAdapterField m_CodigoTipoCredito = new TableAdapterField(FieldsName.CodigoTipoCredito, FieldsDescription.CodigoTipoCredito, DbType.Int32);
        TableAdapterField m_PisCofinsM610Id = new TableAdapterField(FieldsName.PisCofinsM610Id, FieldsDescription.PisCofinsM610Id, DbType.Int32);
        TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsName.CodigoContribSocial, FieldsDescription.CodigoContribSocial, DbType.Int32);
        TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        /// <summary>
        /// Every instance binds to Definition.TableName. Each field object is created by the field
        /// initializers before this constructor body runs.
        /// </summary>
        public PisCofinsM630() : base(Definition.TableName, false) { }

        /// <summary>
        /// Chaining to this() sets up the base with the table name before CopyBy reads the source
        /// instance.
        /// </summary>
        public PisCofinsM630(PisCofinsM630 pisCofinsM630) : this() { 
            CopyBy(pisCofinsM630); 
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

        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        public int PisCofinsM610Id
        {
            get { return m_PisCofinsM610Id.GetInt32(); }
            set { m_PisCofinsM610Id.Value = value; }
        }

        public string Cnpj
        {
            get { return m_Cnpj.GetString(); }
            set { m_Cnpj.Value = value; }
        }

        public decimal ValorVenda
        {
            get { return m_ValorVenda.GetDecimal(); }
            set { m_ValorVenda.Value = value; }
        }

        public decimal ValorNaoRecebido
        {
            get { return m_ValorNaoRecebido.GetDecimal(); }
            set { m_ValorNaoRecebido.Value = value; }
        }

        public decimal ValorContribDiferida
        {
            get { return m_ValorContribDiferida.GetDecimal(); }
            set { m_ValorContribDiferida.Value = value; }
        }

        public decimal ValorCreditoDiferido
        {
            get { return m_ValorCreditoDiferido.GetDecimal(); }
            set { m_ValorCreditoDiferido.Value = value; }
        }

        public int CodigoTipoCredito
        {
            get { return m_CodigoTipoCredito.GetInt32(); }
            set { m_CodigoTipoCredito.Value = value; }
        }

        /// <summary>
        /// Shares storage with CodigoTipoCredito, so setting either one changes both. The getter
        /// casts without any range check, so a stored code with no matching enum member still comes
        /// back as an enum value, for example (TipoCreditoEnum)99.
        /// </summary>
        public TipoCreditoEnum TipoCreditoEnum
        {
            get { return (TipoCreditoEnum) CodigoTipoCredito; }
            set { CodigoTipoCredito = value.To<int>(); }
        }

        public int CodigoContribSocial
        {
            get { return m_CodigoContribSocial.GetInt32(); }
            set { m_CodigoContribSocial.Value = value; }
        }

        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }

        /// <summary>
        /// Builds a new dictionary on each call, so callers can change the result without affecting
        /// later calls. Id, PisCofinsM610Id, CodigoContribSocial and GeradoAutomatico are left out,
        /// leaving eight entries keyed by column name with the display label as value.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            // The indexer form of the initializer overwrites on a repeated key instead of
            // throwing. If two FieldsName constants ever held the same string, the later label
            // would win silently and the map would shrink.
            return new Dictionary<string, string>
            {
                [FieldsName.EntidadeId] = FieldsDescription.EntidadeId,
                [FieldsName.DocDate] = FieldsDescription.DocDate,
                [FieldsName.CodigoTipoCredito] = FieldsDescription.CodigoTipoCredito,
                [FieldsName.Cnpj] = FieldsDescription.Cnpj,
                [FieldsName.ValorVenda] = FieldsDescription.ValorVenda,
                [FieldsName.ValorNaoRecebido] = FieldsDescription.ValorNaoRecebido,
                [FieldsName.ValorContribDiferida] = FieldsDescription.ValorContribDiferida,
                [FieldsName.ValorCreditoDiferido] = FieldsDescription.ValorCreditoDiferido
            };
        }
    }
}
