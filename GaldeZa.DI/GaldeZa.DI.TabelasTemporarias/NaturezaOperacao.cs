/*
 * Declares the NaturezaOperacao table's four columns: the Computador/Usuario pair, a
 * five-character text ID and a 40-character Descricao. Unlike the other tables in these files, it
 * derives directly from TableAdapter, and it defines no properties over its fields.
 */
using System;
using System.Data;

using Obberel.DI;


namespace GaldeZa.DI.TabelasTemporarias
{
    public class NaturezaOperacao : TableAdapter
    {
        private readonly TableAdapterField m_Computador = new TableAdapterField(NaturezaOperacao.FieldsName.Computador, StringMaxLength: 100);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(NaturezaOperacao.FieldsName.Usuario, DbType: DbType.Int32);
        /// <summary>
        /// The ID here is text limited to five characters, whereas Municipio declares its ID as
        /// Int32.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(NaturezaOperacao.FieldsName.ID, StringMaxLength: 5);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(NaturezaOperacao.FieldsName.Descricao, StringMaxLength: 40);

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";


            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
        }

        public NaturezaOperacao() : base("NaturezaOperacao")
        {
        }
    }
}
