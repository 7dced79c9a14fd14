/*
 * Maps one suspension row onto typed properties backed by private TableAdapterFields, and carries
 * the debit rows under it in ListaDebitosSuspensos. Four int columns have enum twins that read and
 * write the same field. Three of those enum types are the keys of the domain lists
 * IndicadorDeDeposito, IndicadorDoProcesso and MotivoDaSuspensao. When the base class raises
 * OnAfterAdd, the handler copies this row's Id into every child's IdSuspensao and then passes the
 * list to SaveLines, so the children are handed over only after the parent has been added.
 * ObterColunasParaExcel pairs all twelve column names with their labels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCTF.Settings
{
    public class ListaSuspensoes : TableAdapter
    {
        #region Propriedades

        /// <summary>
        /// Id uses the longer overload, as in the other row classes; its value is what the
        /// after-add handler copies into each child row.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_DebitoId = new TableAdapterField(FieldsName.DebitoId, FieldsDescription.DebitoId, DbType.Int32);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// EntidadeName, NumeroProcesso and CodigoMunicipio use an overload that takes a number in
        /// place of a DbType and are read back with GetString.
        /// </summary>
        private TableAdapterField m_EntidadeName = new TableAdapterField(FieldsName.EntidadeName, FieldsDescription.EntidadeName, 100);
        private TableAdapterField m_TipoSuspensao = new TableAdapterField(FieldsName.TipoSuspensao, FieldsDescription.TipoSuspensao, DbType.Int32);
        private TableAdapterField m_MotivoSuspensao = new TableAdapterField(FieldsName.MotivoSuspensao, FieldsDescription.MotivoSuspensao, DbType.Int32);
        private TableAdapterField m_IndicativoDeposito = new TableAdapterField(FieldsName.IndicativoDeposito, FieldsDescription.IndicativoDeposito, DbType.Int32);
        private TableAdapterField m_NumeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 20);
        private TableAdapterField m_IndicadorProcesso = new TableAdapterField(FieldsName.IndicadorProcesso, FieldsDescription.IndicadorProcesso, DbType.Int32);
        /// <summary>
        /// Read through GetDateTime, so DataDecisao returns a plain DateTime rather than a nullable
        /// one.
        /// </summary>
        private TableAdapterField m_DataDecisao = new TableAdapterField(FieldsName.DataDecisao, FieldsDescription.DataDecisao, DbType.DateTime);
        private TableAdapterField m_CodigoIdentificacaoVara = new TableAdapterField(FieldsName.CodigoIdentificacaoVara, FieldsDescription.CodigoIdentificacaoVara, DbType.Int32);
        private TableAdapterField m_CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 7);

        public struct Definition
        {
            public static readonly string TableName = "ListaSuspensoes";
        }

        /// <summary>
        /// Names each field is created with; the same strings are the keys returned by
        /// ObterColunasParaExcel.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DebitoId = "DebitoId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string EntidadeName = "EntidadeName";
            public static readonly string TipoSuspensao = "TipoSuspensao";
            public static readonly string MotivoSuspensao = "MotivoSuspensao";
            public static readonly string IndicativoDeposito = "IndicativoDeposito";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string IndicadorProcesso = "IndicadorProcesso";
            public static readonly string DataDecisao = "DataDecisao";
            public static readonly string CodigoIdentificacaoVara = "CodigoIdentificacaoVara";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
        }
        /// <summary>
        /// Labels paired with the names above; they are the values in ObterColunasParaExcel.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DebitoId = "IdDebito";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string EntidadeName = "Descrição da Entidade";
            public static readonly string TipoSuspensao = "Tipo da Suspensão";
            public static readonly string MotivoSuspensao = "Motivo da Suspensão";
            public static readonly string IndicativoDeposito = "Indicador de Depósito";
            public static readonly string NumeroProcesso = "Número do Processo";
            public static readonly string IndicadorProcesso = "Indicador do Processo";
            public static readonly string DataDecisao = "Data da decisão";
            public static readonly string CodigoIdentificacaoVara = "Código de Identificação da Vara";
            public static readonly string CodigoMunicipio = "Código Município";
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DebitoId
        {
            get { return m_DebitoId.GetInt32(); }
            set
            {
                m_DebitoId.Value = value;
            }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public string EntidadeName
        {
            get { return m_EntidadeName.GetString(); }
            set
            {
                m_EntidadeName.Value = value;
            }
        }

        public int TipoSuspensao
        {
            get { return m_TipoSuspensao.GetInt32(); }
            set { m_TipoSuspensao.Value = value; }
        }

        /// <summary>
        /// Wraps TipoSuspensao with a plain cast, so no range check is made. For example, a stored
        /// 3 returns (TipoSuspensaoEnum)3 whether or not a member has that value. Setting the enum
        /// writes through TipoSuspensao, so both properties always read one field.
        /// </summary>
        public TipoSuspensaoEnum TipoSuspensaoEnum
        {
            get => (TipoSuspensaoEnum) TipoSuspensao;
            set => TipoSuspensao = value.To<int>();
        }

        public int MotivoSuspensao
        {
            get { return m_MotivoSuspensao.GetInt32(); }
            set { m_MotivoSuspensao.Value = value; }
        }

        /// <summary>
        /// Same pattern over MotivoSuspensao; MotivoSuspensaoEnum is also the key type of the
        /// MotivoDaSuspensao list.
        /// </summary>
        public MotivoSuspensaoEnum MotivoSuspensaoEnum
        {
            get => (MotivoSuspensaoEnum) MotivoSuspensao;
            set => MotivoSuspensao = value.To<int>();
        }

        public int IndicativoDeposito
        {
            get { return m_IndicativoDeposito.GetInt32(); }
            set { m_IndicativoDeposito.Value = value; }
        }

        /// <summary>
        /// The property is named IndicativoDeposito but its type is IndicadorDepositoEnum, the key
        /// type of IndicadorDeDeposito; it stores through IndicativoDeposito.
        /// </summary>
        public IndicadorDepositoEnum IndicativoDepositoEnum
        {
            get => (IndicadorDepositoEnum) IndicativoDeposito;
            set => IndicativoDeposito = value.To<int>();
        }

        public string NumeroProcesso
        {
            get { return m_NumeroProcesso.GetString(); }
            set { m_NumeroProcesso.Value = value; }
        }

        public int IndicadorProcesso
        {
            get { return m_IndicadorProcesso.GetInt32(); }
            set { m_IndicadorProcesso.Value = value; }
        }

        /// <summary>
        /// Casts IndicadorProcesso to IndicadorDoProcessoEnum, the key type of IndicadorDoProcesso,
        /// with the same no-check behaviour.
        /// </summary>
        public IndicadorDoProcessoEnum IndicadorProcessoEnum
        {
            get => (IndicadorDoProcessoEnum) IndicadorProcesso;
            set => IndicadorProcesso = value.To<int>();
        }

        public DateTime DataDecisao
        {
            get { return m_DataDecisao.GetDateTime(); }
            set
            {
                m_DataDecisao.Value = value;
            }
        }

        public int CodigoIdentificacaoVara
        {
            get { return m_CodigoIdentificacaoVara.GetInt32(); }
            set { m_CodigoIdentificacaoVara.Value = value; }
        }

        public string CodigoMunicipio
        {
            get { return m_CodigoMunicipio.GetString(); }
            set { m_CodigoMunicipio.Value = value; }
        }

        /// <summary>
        /// A plain auto-property, not a TableAdapterField, so it is not one of the row's columns
        /// and is absent from ObterColunasParaExcel. Setting it to null makes the after-add handler
        /// throw NullReferenceException at ForEach.
        /// </summary>
        public List<ListaDebitosSuspensos> ListaDebitosSuspensos { get; set; }

        /// <summary>
        /// Lists DebitoId before Id and covers every one of the twelve fields; a repeated key would
        /// make Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                {FieldsName.DebitoId, FieldsDescription.DebitoId},
                {FieldsName.Id, FieldsDescription.Id},
                {FieldsName.EntidadeId, FieldsDescription.EntidadeId},
                {FieldsName.EntidadeName, FieldsDescription.EntidadeName},
                {FieldsName.TipoSuspensao, FieldsDescription.TipoSuspensao},
                {FieldsName.MotivoSuspensao, FieldsDescription.MotivoSuspensao},
                {FieldsName.IndicativoDeposito, FieldsDescription.IndicativoDeposito},
                {FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso},
                {FieldsName.IndicadorProcesso, FieldsDescription.IndicadorProcesso},
                {FieldsName.DataDecisao, FieldsDescription.DataDecisao},
                {FieldsName.CodigoIdentificacaoVara, FieldsDescription.CodigoIdentificacaoVara},
                {FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio}
            };
        }

        #endregion Propriedades

        public ListaSuspensoes() : base(Definition.TableName, false)
        {
            // Created before the handler is attached, so a new instance never reaches OnAfterAdd
            // with an unset list.
            ListaDebitosSuspensos = new List<ListaDebitosSuspensos>();
            // Ties the saving of the child rows to each add of this row.
            OnAfterAdd += ListaSuspensoes_OnAfterAdd;
        }

        /// <summary>
        /// Reads Id when the add has happened, not at construction. Example: with Id 42 and two
        /// debit rows, both get IdSuspensao 42, then SaveLines receives the whole list. An empty
        /// list skips the loop but still reaches SaveLines.
        /// </summary>
        private void ListaSuspensoes_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            ListaDebitosSuspensos.ForEach(debito =>
            {
                debito.IdSuspensao = Id;
            });
            // Runs after the loop; swapping the two steps would hand over rows whose IdSuspensao
            // has not yet been set from this row.
            SaveLines(ListaDebitosSuspensos);
        }
    }
}
