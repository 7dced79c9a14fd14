/*
 * Maps one row of the AgendaFci table onto typed properties, each backed by a TableAdapterField
 * that pairs a column name from FieldsName with a label from FieldsDescription. A getter converts
 * the stored value through the field's GetInt32, GetString, GetDateTime or GetBool. A setter puts
 * the given value straight into Value, with no checks. The class has no other logic, and the
 * constructor hands the table name from Definition to the TableAdapter base.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.FCI
{
    public class AgendaFci : TableAdapter
    {
        /// <summary>
        /// Holds the table name given to the base constructor, as a static value that code can read
        /// without an instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "AgendaFci";
        }

        /// <summary>
        /// Column names, one per TableAdapterField below; each entry pairs with the entry of the
        /// same name in FieldsDescription, so a new column needs an entry in both structs plus a
        /// field and a property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Nome = "Nome";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DiaExecucao = "DiaExecucao";
            public static readonly string HoraExecucao = "HoraExecucao";
            public static readonly string TentativasConexao = "TentativasConexao";
            public static readonly string Inativo = "Inativo";
            public static readonly string SalvarArquivoFci = "SalvarArquivoFci";
            public static readonly string AtualizarFonteDoProduto = "AtualizarFonteDoProduto";
            public static readonly string AtualizarValores = "AtualizarValores";




        }


        /// <summary>
        /// Labels for the same columns, passed as the second constructor argument of each field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string Nome = "Nome da agenda";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DiaExecucao = "Dia da execução";
            public static readonly string HoraExecucao = "Hora da execução";
            public static readonly string TentativasConexao = "Tentativas de conexão";
            public static readonly string Inativo = "Inativo";
            public static readonly string SalvarArquivoFci = "Salvar Arquivo Fci";
            public static readonly string AtualizarFonteDoProduto = "Atualizar fonte do produto";
            public static readonly string AtualizarValores = "Atualizar valores";
        }

        /// <summary>
        /// Id is the only field built with the longer constructor (type, 10, 0, true, true); the
        /// others pass just a DbType, or for Nome a single number in place of the type.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);
        private readonly TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 100);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DiaExecucao = new TableAdapterField(FieldsName.DiaExecucao, FieldsDescription.DiaExecucao, DbType.Int32);
        /// <summary>
        /// HoraExecucao is stored as a full DateTime, and DiaExecucao above is a separate Int32;
        /// nothing in this class checks or combines the two.
        /// </summary>
        private readonly TableAdapterField m_HoraExecucao = new TableAdapterField(FieldsName.HoraExecucao, FieldsDescription.HoraExecucao, DbType.DateTime);
        private readonly TableAdapterField m_TentativasConexao = new TableAdapterField(FieldsName.TentativasConexao, FieldsDescription.TentativasConexao, DbType.Int32);
        private readonly TableAdapterField m_Inativo = new TableAdapterField(FieldsName.Inativo, FieldsDescription.Inativo, DbType.Boolean);
        private readonly TableAdapterField m_SalvarArquivoFci = new TableAdapterField(FieldsName.SalvarArquivoFci, FieldsDescription.SalvarArquivoFci, DbType.Boolean);
        private readonly TableAdapterField m_AtualizarFonteDoProduto = new TableAdapterField(FieldsName.AtualizarFonteDoProduto, FieldsDescription.AtualizarFonteDoProduto, DbType.Boolean);
        private readonly TableAdapterField m_AtualizarValores = new TableAdapterField(FieldsName.AtualizarValores, FieldsDescription.AtualizarValores, DbType.Boolean);


        /// <summary>
        /// The base gets the table name and false; C# runs the field initializers above before the
        /// base constructor, so all fields exist by then.
        /// </summary>
        public AgendaFci() : base(Definition.TableName, false)
        { }

        /// <summary>
        /// Every property follows this pattern: the getter converts the field's stored value
        /// through its typed Get method, and the setter stores the value as given.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public string Nome
        {
            get { return m_Nome.GetString(); }
            set { m_Nome.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int DiaExecucao
        {
            get { return m_DiaExecucao.GetInt32(); }
            set { m_DiaExecucao.Value = value; }
        }

        public DateTime HoraExecucao
        {
            get { return m_HoraExecucao.GetDateTime(); }
            set { m_HoraExecucao.Value = value; }
        }

        public int TentativasConexao
        {
            get { return m_TentativasConexao.GetInt32(); }
            set { m_TentativasConexao.Value = value; }
        }

        public bool Inativo
        {
            get { return m_Inativo.GetBool(); }
            set { m_Inativo.Value = value; }
        }

        public bool SalvarArquivoFci
        {
            get { return m_SalvarArquivoFci.GetBool(); }
            set { m_SalvarArquivoFci.Value = value; }
        }

        public bool AtualizarFonteDoProduto
        {
            get { return m_AtualizarFonteDoProduto.GetBool(); }
            set { m_AtualizarFonteDoProduto.Value = value; }
        }

        public bool AtualizarValores
        {
            get { return m_AtualizarValores.GetBool(); }
            set { m_AtualizarValores.Value = value; }
        }
    }
}
