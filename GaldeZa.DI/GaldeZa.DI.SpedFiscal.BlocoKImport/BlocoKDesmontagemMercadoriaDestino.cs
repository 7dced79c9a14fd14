/*
 * Maps one destination row of a disassembly onto typed properties, each backed by a
 * TableAdapterField named from FieldsName and labelled from FieldsDescription. IdDesmontagemOrigem
 * holds the Id of the owning BlocoKDesmontagemMercadoriaOrigem. That class writes this value into
 * each destination before saving it and filters on it when reloading its destinations.
 * ObterColunasParaExcel selects three of the columns for spreadsheet output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKDesmontagemMercadoriaDestino : TableAdapter
    {
        /// <summary>
        /// Id is the only column created with primaryKey and autoIncrement set, with a default of 0
        /// and a size of 11.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(name: FieldsName.Id, description: FieldsDescription.Id, dbType: System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        /// <summary>
        /// This value is overwritten with the origin's Id by the origin's add and update handler,
        /// so a value set here before the origin is saved does not survive that save.
        /// </summary>
        private TableAdapterField m_IdDesmontagemOrigem = new TableAdapterField(name: FieldsName.IdDesmontagemOrigem, description: FieldsDescription.IdDesmontagemOrigem, dbType: System.Data.DbType.Int32);
        private TableAdapterField m_CodItemDestino = new TableAdapterField(name: FieldsName.CodItemDestino, description: FieldsDescription.CodItemDestino, size: 60);
        /// <summary>
        /// The 200-wide text column NomeItemDestino has no dbType and is read through GetString. It
        /// is not part of the spreadsheet columns.
        /// </summary>
        private TableAdapterField m_NomeItemDestino = new TableAdapterField(name: FieldsName.NomeItemDestino, description: FieldsDescription.NomeItemDestino, size: 200);
        /// <summary>
        /// The destination quantity is a decimal and is independent of the origin's QuantidadeItem,
        /// since nothing here computes one from the other.
        /// </summary>
        private TableAdapterField m_QtdDestino = new TableAdapterField(name: FieldsName.QtdDestino, description: FieldsDescription.QtdDestino, dbType: System.Data.DbType.Decimal);

        public struct Definition
        {
            public static readonly string TableName = "BlocoKDesmontagemMercadoriaDestino";
        }

        public struct FieldsName
        {   
            public static readonly string Id = "Id";
            public static readonly string IdDesmontagemOrigem = "IdDesmontagemOrigem";
            public static readonly string CodItemDestino = "CodItemDestino";
            public static readonly string NomeItemDestino = "NomeItemDestino";
            public static readonly string QtdDestino = "QtdDestino";

        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IdDesmontagemOrigem = "ID. Desmontagem Origem";
            public static readonly string CodItemDestino = "Cód. Item";
            public static readonly string NomeItemDestino = "Desc. Item";
            public static readonly string QtdDestino = "Quantidade de Destino";

        }
        public BlocoKDesmontagemMercadoriaDestino() : base(Definition.TableName)
        {

        }
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int IdDesmontagemOrigem
        {
            get { return m_IdDesmontagemOrigem.GetInt32(); }
            set { m_IdDesmontagemOrigem.Value = value; }
        }
        public string CodItemDestino
        {
            get { return m_CodItemDestino.GetString(); }
            set { m_CodItemDestino.Value = value; }
        }
        public string NomeItemDestino
        {
            get { return m_NomeItemDestino.GetString(); }
            set { m_NomeItemDestino.Value = value; }
        }
        public decimal QtdDestino
        {
            get { return m_QtdDestino.GetDecimal(); }
            set { m_QtdDestino.Value = value; }
        }

        /// <summary>
        /// Returns a fresh three-entry map of column name to description for IdDesmontagemOrigem,
        /// CodItemDestino and QtdDestino, leaving out Id and NomeItemDestino.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>()
            {
                    {FieldsName.IdDesmontagemOrigem, FieldsDescription.IdDesmontagemOrigem},
                    {FieldsName.CodItemDestino, FieldsDescription.CodItemDestino},
                    {FieldsName.QtdDestino, FieldsDescription.QtdDestino},
            };
        }

    }
}
