/*
 * Maps one row of the RelacaoAjusteDCIPOutrosCreditos table, which ties an entity's adjustment
 * code to a DCIP credit type and the SAT number for it. The two integer fields are built with a
 * DbType, and the three text fields are built with only a width. Each property reads or writes the
 * value of its field, so a row is filled or read through the properties alone.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DCIP.Dominio
{
    /// <summary>A relação, por entidade, entre o código de ajuste da apuração (Sefaz) e o tipo de crédito da DCIP com o número do SAT que o autorizou (registro 40).</summary>
    public class RelacaoAjusteDCIPOutrosCreditos : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RelacaoAjusteDCIPOutrosCreditos";
        }

        public struct FieldsName
        {
            /// <summary>
            /// Each column name here is used in the matching field below, and FieldsDescription
            /// holds its caption at the same position.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CodigoAjuste = "CodigoAjuste";
            public static readonly string CodigoDCIPOutrosCreditos = "CodigoDCIPOutrosCreditos";
            public static readonly string NumeroSAT = "NumeroSAT";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string CodigoAjuste = "Código do Ajuste";
            public static readonly string CodigoDCIPOutrosCreditos = "Tipo de Crédito DCIP";
            public static readonly string NumeroSAT = "Número SAT";
        }

        /// <summary>
        /// Like the Id of the other tables here, this is the only field given the extra size and
        /// flag arguments.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// The text fields pass a width (10, 5 and 15) instead of a DbType. Keep these widths in
        /// line with the table's columns when you change them.
        /// </summary>
        private readonly TableAdapterField _CodigoAjuste = new TableAdapterField(FieldsName.CodigoAjuste, FieldsDescription.CodigoAjuste, 10);
        private readonly TableAdapterField _CodigoDCIPOutrosCreditos = new TableAdapterField(FieldsName.CodigoDCIPOutrosCreditos, FieldsDescription.CodigoDCIPOutrosCreditos, 5);
        private readonly TableAdapterField _NumeroSAT = new TableAdapterField(FieldsName.NumeroSAT, FieldsDescription.NumeroSAT, 15);

        public RelacaoAjusteDCIPOutrosCreditos() : base(Definition.TableName, false) { }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
        /// <summary>
        /// The three string properties read with GetString, and the two int properties read with
        /// GetInt32.
        /// </summary>
        public string CodigoAjuste { get { return _CodigoAjuste.GetString(); } set { _CodigoAjuste.Value = value; } }
        public string CodigoDCIPOutrosCreditos { get { return _CodigoDCIPOutrosCreditos.GetString(); } set { _CodigoDCIPOutrosCreditos.Value = value; } }
        public string NumeroSAT { get { return _NumeroSAT.GetString(); } set { _NumeroSAT.Value = value; } }
    }
}
