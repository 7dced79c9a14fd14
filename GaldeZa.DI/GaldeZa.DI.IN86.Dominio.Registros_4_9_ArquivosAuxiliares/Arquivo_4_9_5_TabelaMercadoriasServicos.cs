/*
 * Maps one row of the goods and services table in the same way as the other auxiliary tables.
 * TableAdapterField instances declared from the FieldsName and Description constants hold the
 * values, and the typed properties forward reads and writes to them. The default constructor hands
 * Definition.TableName to TableAdapter, and the copy constructor calls it before CopyBy copies
 * another instance.
 */
using System;
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_9_ArquivosAuxiliares
{
    public class Arquivo_4_9_5_TabelaMercadoriasServicos : TableAdapter
    {
        TableAdapterField _ID = new TableAdapterField(FieldsName.ID, Description.ID, System.Data.DbType.Int32, 11, 0, true, true);
        TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, Description.IN86ApuracaoId, System.Data.DbType.Int32);
        TableAdapterField _DataDeAtualizacao = new TableAdapterField(FieldsName.DataDeAtualizacao, Description.DataDeAtualizacao, System.Data.DbType.Date);
        /// <summary>
        /// The product code passes 20 and the description 45 in place of a DbType; the
        /// description's 45 matches Descricao in the nature-of-operation table.
        /// </summary>
        TableAdapterField _CodigoDoProduto = new TableAdapterField(FieldsName.CodigoDoProduto, Description.CodigoDoProduto, 20);
        TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, Description.Descricao, 45);
        
        /// <summary>
        /// The false flag is the same one the other auxiliary tables pass to the base constructor.
        /// </summary>
        public Arquivo_4_9_5_TabelaMercadoriasServicos() : base(Definition.TableName, false) { }
        public Arquivo_4_9_5_TabelaMercadoriasServicos(Arquivo_4_9_5_TabelaMercadoriasServicos arquivo_4_9_5_TabelaMercadoriasServicos) : this() { CopyBy<Arquivo_4_9_5_TabelaMercadoriasServicos>(arquivo_4_9_5_TabelaMercadoriasServicos); }
        
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_9_5_TabelaMercadoriasServicos";
        }
        /// <summary>
        /// Column names equal the property names, so adding a column means adding a field, a
        /// FieldsName entry, a Description label and a property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DataDeAtualizacao = "DataDeAtualizacao";
            public static readonly string CodigoDoProduto = "CodigoDoProduto";
            public static readonly string Descricao = "Descricao";
        }
        public struct Description
        {
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DataDeAtualizacao = "Data de Atualização";
            public static readonly string CodigoDoProduto = "Código do Produto";
            public static readonly string Descricao = "Descrição";
        }
        
        /// <summary>
        /// Reads use the typed getters and writes set Value, so the class keeps no copy of the data
        /// outside its fields.
        /// </summary>
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
        public int IN86ApuracaoId { get { return _IN86ApuracaoId.GetInt32(); } set { _IN86ApuracaoId.Value = value; } }
        public DateTime DataDeAtualizacao { get { return _DataDeAtualizacao.GetDateTime(); } set { _DataDeAtualizacao.Value = value; } }
        public string CodigoDoProduto { get { return _CodigoDoProduto.GetString(); } set { _CodigoDoProduto.Value = value; } }
        public string Descricao { get { return _Descricao.GetString(); } set { _Descricao.Value = value; } }
    }
}
