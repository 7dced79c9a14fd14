/*
 * Describes the MovProducao temporary table as a list of typed, named columns for the
 * GaldeZaTabelaTemporaria base class. Each private TableAdapterField pairs a name from FieldsName
 * with no description. Numeric and date columns get a DbType, and text columns get a size instead.
 * The class exposes no public properties, so nothing in this class reads or writes the column
 * values; it only declares them for the base class.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1.Orm;

namespace GaldeZa.DI.Producao
{
    public class MovProducao : GaldeZaTabelaTemporaria
    {
        /// <summary>
        /// Entidade, InscrEstadual and Cnpj open the column list; Cnpj allows 20 characters and
        /// InscrEstadual allows 200.
        /// </summary>
        private TableAdapterField m_Entidade = new TableAdapterField(MovProducao.FieldsName.Entidade, null, DbType.Int32);
        private TableAdapterField m_InscrEstadual = new TableAdapterField(MovProducao.FieldsName.InscrEstadual, null, 200);
        private TableAdapterField m_Cnpj = new TableAdapterField(MovProducao.FieldsName.Cnpj, null, 20);
        /// <summary>
        /// Computador and Usuario share their names with the GetProducao parameters. Here
        /// Computador allows 100 characters, while the procedure parameter is built with 200, so a
        /// machine name longer than 100 characters exceeds this column's size.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(MovProducao.FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(MovProducao.FieldsName.Usuario, null, DbType.Int32);
        /// <summary>
        /// ItemCode is sized at 20 characters, whereas Blocok220_Customizado sizes its item code
        /// columns at 60.
        /// </summary>
        private TableAdapterField m_ItemCode = new TableAdapterField(MovProducao.FieldsName.ItemCode, null, 20);
        private TableAdapterField m_ItemDesc = new TableAdapterField(MovProducao.FieldsName.ItemDesc, null, 100);
        private TableAdapterField m_Unidade = new TableAdapterField(MovProducao.FieldsName.Unidade, null, 200);
        private TableAdapterField m_IndFiscal = new TableAdapterField(MovProducao.FieldsName.IndFiscal, null, 100);
        /// <summary>
        /// IndOper, Operacao, IndEmit, Modelo and CFOP are short text codes of 2, 1, 1, 2 and 4
        /// characters respectively.
        /// </summary>
        private TableAdapterField m_IndOper = new TableAdapterField(MovProducao.FieldsName.IndOper, null, 2);
        private TableAdapterField m_Operacao = new TableAdapterField(MovProducao.FieldsName.Operacao, null, 1);
        private TableAdapterField m_IndEmit = new TableAdapterField(MovProducao.FieldsName.IndEmit, null, 1);
        /// <summary>
        /// DocDate and DateLanc are two distinct DateTime columns.
        /// </summary>
        private TableAdapterField m_DocDate = new TableAdapterField(MovProducao.FieldsName.DocDate, null, DbType.DateTime);
        private TableAdapterField m_DateLanc = new TableAdapterField(MovProducao.FieldsName.DateLanc, null, DbType.DateTime);
        private TableAdapterField m_AccountCode = new TableAdapterField(MovProducao.FieldsName.AccountCode, null, 30);
        /// <summary>
        /// The quantity columns QtEntrada, QtSaida, QtSaldo, Quantidade and SaldoAnterior are all
        /// Decimal; this class performs no arithmetic among them.
        /// </summary>
        private TableAdapterField m_QtEntrada = new TableAdapterField(MovProducao.FieldsName.QtEntrada, null, DbType.Decimal);
        private TableAdapterField m_QtSaida = new TableAdapterField(MovProducao.FieldsName.QtSaida, null, DbType.Decimal);
        private TableAdapterField m_QtSaldo = new TableAdapterField(MovProducao.FieldsName.QtSaldo, null, DbType.Decimal);
        private TableAdapterField m_Quantidade = new TableAdapterField(MovProducao.FieldsName.Quantidade, null, DbType.Decimal);
        private TableAdapterField m_Deposito = new TableAdapterField(MovProducao.FieldsName.Deposito, null, 10);
        private TableAdapterField m_Proprietario = new TableAdapterField(MovProducao.FieldsName.Proprietario, null, 10);
        /// <summary>
        /// ObjType, DocEntry and NumLinha are Int32, matching the types Blocok220_Customizado uses
        /// for its own ObjType and DocEntry.
        /// </summary>
        private TableAdapterField m_ObjType = new TableAdapterField(MovProducao.FieldsName.ObjType, null, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(MovProducao.FieldsName.DocEntry, null, DbType.Int32);
        /// <summary>
        /// ValorItem and ValorIPI are Decimal amounts.
        /// </summary>
        private TableAdapterField m_ValorItem = new TableAdapterField(MovProducao.FieldsName.ValorItem, null, DbType.Decimal);
        private TableAdapterField m_ValorIPI = new TableAdapterField(MovProducao.FieldsName.ValorIPI, null, DbType.Decimal);
        /// <summary>
        /// Observacoes is the widest text column, at 400 characters.
        /// </summary>
        private TableAdapterField m_Observacoes = new TableAdapterField(MovProducao.FieldsName.Observacoes, null, 400);
        private TableAdapterField m_EspecieDoc = new TableAdapterField(MovProducao.FieldsName.EspecieDoc, null, 20);
        private TableAdapterField m_Modelo = new TableAdapterField(MovProducao.FieldsName.Modelo, null, 2);
        private TableAdapterField m_Serial = new TableAdapterField(MovProducao.FieldsName.Serial, null, 20);
        private TableAdapterField m_SeriesStr = new TableAdapterField(MovProducao.FieldsName.SeriesStr, null, 20);
        private TableAdapterField m_CFOP = new TableAdapterField(MovProducao.FieldsName.CFOP, null, 4);
        private TableAdapterField m_NumLinha = new TableAdapterField(MovProducao.FieldsName.NumLinha, null, DbType.Int32);
        private TableAdapterField m_CardCode = new TableAdapterField(MovProducao.FieldsName.CardCode, null, 60);
        /// <summary>
        /// TipoItem and NumTransacao are Int32 columns.
        /// </summary>
        private TableAdapterField m_TipoItem = new TableAdapterField(MovProducao.FieldsName.TipoItem, null, DbType.Int32);
        private TableAdapterField m_NumTransacao = new TableAdapterField(MovProducao.FieldsName.NumTransacao, null, DbType.Int32);
        private TableAdapterField m_SaldoAnterior = new TableAdapterField(MovProducao.FieldsName.SaldoAnterior, null, DbType.Decimal);

        /// <summary>
        /// The base class receives the table name as a literal, with no Definition struct, and
        /// false as its second argument.
        /// </summary>
        public MovProducao() : base("MovProducao", false) { }

        /// <summary>
        /// Nomes dos Campos no Banco de Dados
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
        public struct FieldsName
        {
            /// <summary>
            /// Each string must match a column name in the table, because every field declaration
            /// above takes its name from here.
            /// </summary>
            public static readonly string Entidade = "Entidade";
            public static readonly string InscrEstadual = "InscrEstadual";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemDesc = "ItemDesc";
            public static readonly string Unidade = "Unidade";
            public static readonly string IndFiscal = "IndFiscal";
            public static readonly string IndOper = "IndOper";
            public static readonly string Operacao = "Operacao";
            public static readonly string IndEmit = "IndEmit";
            public static readonly string DocDate = "DocDate";
            public static readonly string DateLanc = "DateLanc";
            public static readonly string AccountCode = "AccountCode";
            public static readonly string QtEntrada = "QtEntrada";
            public static readonly string QtSaida = "QtSaida";
            public static readonly string QtSaldo = "QtSaldo";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Deposito = "Deposito";
            public static readonly string Proprietario = "Proprietario";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ValorItem = "ValorItem";
            public static readonly string ValorIPI = "ValorIPI";
            public static readonly string Observacoes = "Observacoes";
            public static readonly string EspecieDoc = "EspecieDoc";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string CFOP = "CFOP";
            public static readonly string NumLinha = "NumLinha";
            public static readonly string CardCode = "CardCode";
            public static readonly string TipoItem = "TipoItem";
            public static readonly string NumTransacao = "NumTransacao";
            public static readonly string SaldoAnterior = "SaldoAnterior";
        }
    }
}
