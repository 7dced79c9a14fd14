/*
 * Maps one row of the NotasDeclararItensProdAcabadosDia table, which ties a product code taken
 * from an NF-e to a finished-product code and that product's NCM. Each row carries an integer link
 * column, NotasDeclararDiaID. As in the other adapters, names and labels come from the nested
 * structs, and each property reads and writes through a TableAdapterField. A second constructor
 * fills a new record from a NotasDeclararItensDia through CopyBy.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.DIA
{
    public class NotasDeclararItensProdAcabadosDia : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "NotasDeclararItensProdAcabadosDia";
        }
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// NotasDeclararDiaID is a plain Int32 column, and nothing in this class checks that it
            /// refers to an existing row.
            /// </summary>
            public static readonly string NotasDeclararDiaID = "NotasDeclararDiaID";
            public static readonly string CodProdutoNfe = "CodProdutoNfe";
            public static readonly string ProdutoAcabado = "ProdutoAcabado";
            public static readonly string NcmProdutoAcabado = "NcmProdutoAcabado";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string NotasDeclararDiaID = "Nf-e";
            public static readonly string CodProdutoNfe = "Código do Produto Nf-e";
            public static readonly string ProdutoAcabado = "Cód. Produto Acabado";
            public static readonly string NcmProdutoAcabado = "NCM Produto Acabado";
        }

        /// <summary>
        /// The three text fields are all built with the same number-only overload and the value
        /// 200, and each is read back with GetString.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_NotasDeclararDiaID = new TableAdapterField(FieldsName.NotasDeclararDiaID, FieldsDescription.NotasDeclararDiaID, DbType.Int32);
        TableAdapterField m_CodProdutoNfe = new TableAdapterField(FieldsName.CodProdutoNfe, FieldsDescription.CodProdutoNfe, 200);
        TableAdapterField m_ProdutoAcabado = new TableAdapterField(FieldsName.ProdutoAcabado, FieldsDescription.ProdutoAcabado, 200);
        TableAdapterField m_NcmProdutoAcabado = new TableAdapterField(FieldsName.NcmProdutoAcabado, FieldsDescription.NcmProdutoAcabado, 200);

        /// <summary>
        /// The copy constructor chains here first, so the base gets the table name before any
        /// values are copied.
        /// </summary>
        public NotasDeclararItensProdAcabadosDia() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// The source type is NotasDeclararItensDia, not this class. Which values land in these
        /// five columns depends on what CopyBy matches between the two.
        /// </summary>
        public NotasDeclararItensProdAcabadosDia(NotasDeclararItensDia pNotasDeclararItensDia) : this()
        {
            this.CopyBy(pNotasDeclararItensDia);
        }


        /// <summary>
        /// Getters convert with GetInt32 or GetString, and setters assign Value unchanged, with no
        /// checks in this class.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int NotasDeclararDiaID { get => m_NotasDeclararDiaID.GetInt32(); set => m_NotasDeclararDiaID.Value = value; }
        public string CodProdutoNfe { get => m_CodProdutoNfe.GetString(); set => m_CodProdutoNfe.Value = value; }
        public string ProdutoAcabado { get => m_ProdutoAcabado.GetString(); set => m_ProdutoAcabado.Value = value; }
        public string NcmProdutoAcabado { get => m_NcmProdutoAcabado.GetString(); set => m_NcmProdutoAcabado.Value = value; }

    }
}
