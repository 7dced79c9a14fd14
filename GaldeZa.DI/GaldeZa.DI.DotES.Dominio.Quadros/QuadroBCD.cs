/*
 * Persists one "QuadroBCD" row: an Id, seven decimal amounts by activity and a free-text field.
 * The properties are thin wrappers over private TableAdapterField instances. The class computes,
 * validates and cascades nothing itself. A DeclaracaoDotES points at a row through its
 * QuadroBCDId, and removing that declaration removes this row.
 */
using System;
using System.Data;
using System.Text;

using Obberel.DI;

namespace GaldeZa.DI.DotES.Dominio.Quadros
{
    public class QuadroBCD : TableAdapter
    {
        #region Definitions
        public struct Definition
        {
            public static readonly String TableName = "QuadroBCD";
        }
        #endregion

        #region Inicialização Colunas Tabela
        /// <summary>
        /// Id is built with the same longer overload as the Id fields of the other quadro and
        /// declaration classes. It is the key that DeclaracaoDotES uses to find this row.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(QuadroBCD.FieldsName.Id, QuadroBCD.FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Each of the seven decimal columns from here down to Outros is independent. No total is
        /// stored or derived in this class.
        /// </summary>
        private TableAdapterField _EnergiaEletrica = new TableAdapterField(QuadroBCD.FieldsName.EnergiaEletrica, QuadroBCD.FieldsDescription.EnergiaEletrica, DbType.Decimal);
        private TableAdapterField _Transporte = new TableAdapterField(QuadroBCD.FieldsName.Transporte, QuadroBCD.FieldsDescription.Transporte, DbType.Decimal);
        private TableAdapterField _Comunicacao = new TableAdapterField(QuadroBCD.FieldsName.Comunicacao, QuadroBCD.FieldsDescription.Comunicacao, DbType.Decimal);
        private TableAdapterField _ExtracaoPetroleo = new TableAdapterField(QuadroBCD.FieldsName.ExtracaoPetroleo, QuadroBCD.FieldsDescription.ExtracaoPetroleo, DbType.Decimal);
        private TableAdapterField _DistribuicaoAguaCanalizada = new TableAdapterField(QuadroBCD.FieldsName.DistribuicaoAguaCanalizada, QuadroBCD.FieldsDescription.DistribuicaoAguaCanalizada, DbType.Decimal);
        private TableAdapterField _OutrasAtividades = new TableAdapterField(QuadroBCD.FieldsName.OutrasAtividades, QuadroBCD.FieldsDescription.OutrasAtividades, DbType.Decimal);
        private TableAdapterField _Outros = new TableAdapterField(QuadroBCD.FieldsName.Outros, QuadroBCD.FieldsDescription.Outros, DbType.Decimal);
        /// <summary>
        /// This is the only text field in the class. It is built with the overload that takes a
        /// number (200) in place of a DbType, which Detalhamento.Modelo also uses, with 10.
        /// </summary>
        private TableAdapterField _InformacoesComplementares = new TableAdapterField(QuadroBCD.FieldsName.InformacoesComplementares, QuadroBCD.FieldsDescription.InformacoesComplementares, 200);
        #endregion

        #region Construtor
        /// <summary>
        /// No handlers are subscribed, so only the DeclaracaoDotES remove handler deletes this row
        /// together with its declaration.
        /// </summary>
        public QuadroBCD()
            : base(QuadroBCD.Definition.TableName, false)
        {
        }
        #endregion

        #region Colunas Tabela público
        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public decimal EnergiaEletrica { get { return _EnergiaEletrica.GetDecimal(); } set { _EnergiaEletrica.Value = value; } }
        public decimal Transporte { get { return _Transporte.GetDecimal(); } set { _Transporte.Value = value; } }
        public decimal Comunicacao { get { return _Comunicacao.GetDecimal(); } set { _Comunicacao.Value = value; } }
        public decimal ExtracaoPetroleo { get { return _ExtracaoPetroleo.GetDecimal(); } set { _ExtracaoPetroleo.Value = value; } }
        public decimal DistribuicaoAguaCanalizada { get { return _DistribuicaoAguaCanalizada.GetDecimal(); } set { _DistribuicaoAguaCanalizada.Value = value; } }
        public decimal OutrasAtividades { get { return _OutrasAtividades.GetDecimal(); } set { _OutrasAtividades.Value = value; } }
        public decimal Outros { get { return _Outros.GetDecimal(); } set { _Outros.Value = value; } }
        /// <summary>
        /// This is the only property here that reads through GetString, and all the other
        /// properties except Id read through GetDecimal.
        /// </summary>
        public String InformacoesComplementares { get { return _InformacoesComplementares.GetString(); } set { _InformacoesComplementares.Value = value; } }
        #endregion

        #region FieldsName e FieldsDescription
        /// <summary>
        /// These strings name each of the nine TableAdapterField instances above, and
        /// FieldsDescription below repeats them unchanged as labels.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EnergiaEletrica = "EnergiaEletrica";
            public static readonly string Transporte = "Transporte";
            public static readonly string Comunicacao = "Comunicacao";
            public static readonly string ExtracaoPetroleo = "ExtracaoPetroleo";
            public static readonly string DistribuicaoAguaCanalizada = "DistribuicaoAguaCanalizada";
            public static readonly string OutrasAtividades = "OutrasAtividades";
            public static readonly string Outros = "Outros";
            public static readonly string InformacoesComplementares = "InformacoesComplementares";

        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EnergiaEletrica = "EnergiaEletrica";
            public static readonly string Transporte = "Transporte";
            public static readonly string Comunicacao = "Comunicacao";
            public static readonly string ExtracaoPetroleo = "ExtracaoPetroleo";
            public static readonly string DistribuicaoAguaCanalizada = "DistribuicaoAguaCanalizada";
            public static readonly string OutrasAtividades = "OutrasAtividades";
            public static readonly string Outros = "Outros";
            public static readonly string InformacoesComplementares = "InformacoesComplementares";

        }
        #endregion
    }
}
