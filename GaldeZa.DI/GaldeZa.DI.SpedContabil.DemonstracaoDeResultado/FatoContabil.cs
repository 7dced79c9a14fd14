/*
 * Maps one row of the FatoContabil table: a line under a RegistroDlpaDmpl, linked by DlpaDmplId.
 * The row holds a history code, a decimal value, a one-character balance-situation code and a
 * description. SituacoesDoSaldo lists the four codes with their labels. The parent's
 * OnBeforeRemove deletes these rows when the parent is removed, and ObterDlpaDmpl navigates back
 * up to it.
 */
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class FatoContabil : TableAdapter
    {
        /// <summary>
        /// A public, mutable dictionary created per instance that maps each one-letter code to a
        /// display label. Nothing in this class checks SituacaoDoSaldo against it.
        /// </summary>
        public Dictionary<string, string> SituacoesDoSaldo = new Dictionary<string, string>
        {
            ["C"] = "Credor", 
            ["D"] = "Devedor", 
            ["N"] = "SubTotal ou total negativo", 
            ["P"] = "SubTotal ou total positivo"
        };

        public struct Definition
        {
            public static readonly string TableName = "FatoContabil";
        }


        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DlpaDmplId = "DlpaDmplId";
            public static readonly string CodigoHistFatoContabil = "CodigoHistFatoContabil";
            public static readonly string ValorFatoContabil = "ValorFatoContabil";
            public static readonly string SituacaoDoSaldo = "SituacaoDoSaldo";
            public static readonly string DescricaoDoFatoContabil = "DescricaoDoFatoContabil";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string DlpaDmplId = "DlpaDmplId";
            public static readonly string CodigoHistFatoContabil = "Código Historico Fato Contábil";
            public static readonly string ValorFatoContabil = "Valor Fato Contábil";
            public static readonly string SituacaoDoSaldo = "Situação Do Saldo";
            public static readonly string DescricaoDoFatoContabil = "DescricaoDoFatoContabil";
        }


        private readonly TableAdapterField m_Id
            = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_DlpaDmplId
            = new TableAdapterField(FieldsName.DlpaDmplId, FieldsDescription.DlpaDmplId, DbType.Int32);

        /// <summary>
        /// Same type and size, a 30-character string, as HistoricoFatoContabil.Id.
        /// </summary>
        private readonly TableAdapterField m_CodigoHistFatoContabil
            = new TableAdapterField(FieldsName.CodigoHistFatoContabil, FieldsDescription.CodigoHistFatoContabil, 30);

        private readonly TableAdapterField m_ValorFatoContabil
            = new TableAdapterField(FieldsName.ValorFatoContabil, FieldsDescription.ValorFatoContabil,
                DbType.Decimal);

        /// <summary>
        /// Size 1: holds one of the letter codes that are keys of SituacoesDoSaldo.
        /// </summary>
        private readonly TableAdapterField m_SituacaoDoSaldo
            = new TableAdapterField(FieldsName.SituacaoDoSaldo, FieldsDescription.SituacaoDoSaldo, 1);

        private readonly TableAdapterField m_DescricaoDoFatoContabil
            = new TableAdapterField(FieldsName.DescricaoDoFatoContabil, FieldsDescription.DescricaoDoFatoContabil, 100);

        public FatoContabil() : base(Definition.TableName, false)
        {
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        /// <summary>
        /// Foreign key to RegistroDlpaDmpl.Id. RegistroDlpaDmpl.ObterFatosContabeis filters on this
        /// column.
        /// </summary>
        public int DlpaDmplId
        {
            get => m_DlpaDmplId.GetInt32();
            set => m_DlpaDmplId.Value = value;
        }

        public string CodigoHistFatoContabil
        {
            get => m_CodigoHistFatoContabil.GetString();
            set => m_CodigoHistFatoContabil.Value = value;
        }

        public decimal ValorFatoContabil
        {
            get => m_ValorFatoContabil.GetDecimal();
            set => m_ValorFatoContabil.Value = value;
        }

        public string SituacaoDoSaldo
        {
            get => m_SituacaoDoSaldo.GetString();
            set => m_SituacaoDoSaldo.Value = value;
        }

        public string DescricaoDoFatoContabil
        {
            get => m_DescricaoDoFatoContabil.GetString();
            set => m_DescricaoDoFatoContabil.Value = value;
        }

        /// <summary>
        /// Looks the parent up by DlpaDmplId on every read.
        /// </summary>
        public RegistroDlpaDmpl ObterDlpaDmpl => DBTaxOne.GetByKey<RegistroDlpaDmpl>(DlpaDmplId);
    }
}
