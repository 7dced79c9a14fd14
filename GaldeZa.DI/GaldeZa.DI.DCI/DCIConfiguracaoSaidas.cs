/*
 * Maps a row of the DCIConfiguracaoSaidas table, which links an entity and a CFOP code and its
 * description to an integer Utilizacao value. The class is a TableAdapter: each column is a
 * TableAdapterField built from a name in FieldsName and a label in FieldsDescription. Every public
 * property reads and writes through its field object rather than a backing variable, so those
 * field objects hold the row's state.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.DCI
{
    public class DCIConfiguracaoSaidas : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor, so every instance is bound to this table name.
            /// </summary>
            public static readonly string TableName = "DCIConfiguracaoSaidas";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Cfop = "Cfop";
            public static readonly string CfopDescricao = "CfopDescricao";
            public static readonly string Utilizacao = "Utilizacao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Cfop = "Cfop";
            public static readonly string CfopDescricao = "Cfop Descrição";
            public static readonly string Utilizacao = "Utilização";
        }

        /// <summary>
        /// Only Id uses the longer constructor overload with extra numeric and boolean arguments.
        /// The other columns use shorter overloads: by DbType for the integer columns, and by a
        /// number for the string columns.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 10);
        private TableAdapterField _CfopDescricao = new TableAdapterField(FieldsName.CfopDescricao, FieldsDescription.CfopDescricao, 400);
        private TableAdapterField _Utilizacao = new TableAdapterField(FieldsName.Utilizacao, FieldsDescription.Utilizacao, DbType.Int32);


        public DCIConfiguracaoSaidas() : base(Definition.TableName, false) { }

        /// <summary>
        /// Chaining to the parameterless constructor binds the base to the table before CopyBy
        /// takes values from the given instance.
        /// </summary>
        public DCIConfiguracaoSaidas(DCIConfiguracaoSaidas dCICfopUtilizacaoSaidas) : this()
        {
            CopyBy(dCICfopUtilizacaoSaidas);
        }       

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        public string Cfop
        {
            get { return _Cfop.GetString(); }
            set { _Cfop.Value = value; }
        }

        public string CfopDescricao
        {
            get { return _CfopDescricao.GetString(); }
            set { _CfopDescricao.Value = value; }
        }
        public int Utilizacao
        {
            get { return _Utilizacao.GetInt32(); }
            set { _Utilizacao.Value = value; }
        }
    }
}
