/*
 * Maps one row that links a referential account code (CtaCodRef) to the reference (Account) that
 * the validity spreadsheet gives it, plus an integer Id. Each property reads and writes its own
 * TableAdapterField. Field names and display descriptions come from the nested structs.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.PlanoContasReferencias
{
    /// <summary>A conta do plano de contas referencial (CtaCodRef) com a referência que a planilha de vigência do referencial lhe dá (Account),
    /// que ReferenciaVigenciaLayoutService lê da planilha.</summary>
    public class PlanoContaReferenciaVigencia : TableAdapter
    {
        public struct Definition
        {
            public static readonly String TableName = "PlanoContaReferenciaVigencia";
        }

        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String Account = "Account";
            public static readonly String CtaCodRef = "CtaCodRef";
        }

        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String Account = "Referência";
            public static readonly String CtaCodRef = "Código da Conta Referencial";
        }

        /// <summary>
        /// Id is the only field here built with the integer type and the two trailing true flags,
        /// the same arguments RessarcimentoIcmsSt uses for its ID.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Account is declared with 254 and CtaCodRef with 30 as their size arguments, so longer
        /// spreadsheet values do not fit these declarations.
        /// </summary>
        private TableAdapterField _Account = new TableAdapterField(FieldsName.Account, FieldsDescription.Account, 254);

        private TableAdapterField _CtaCodRef = new TableAdapterField(FieldsName.CtaCodRef, FieldsDescription.CtaCodRef, 30);

        public PlanoContaReferenciaVigencia() : base(Definition.TableName, false)
        {
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public string Account
        {
            get { return _Account.GetString(); }
            set { _Account.Value = value; }
        }

        public string CtaCodRef
        {
            get { return _CtaCodRef.GetString(); }
            set { _CtaCodRef.Value = value; }
        }
    }
}
