/*
 * Defines the LcdprTipoMov table with an integer Id and a Descricao text column, and seeds it with
 * five rows. The constructor sets InicialValue to true and subscribes
 * CiapBemTipoMov_OnBeforeLoadValues, which fills InicialValues with Ids 1 to 5 and their
 * descriptions. Unlike the enum-keyed domain classes, the rows are built from plain
 * TableAdapterField columns, and the Id numbers are written out directly.
 */
using LinqToDB.Mapping;
using Obberel.DI;
using System.Collections.Generic;
using System.Data;
using GaldeZa.Tipos.Eventos;
using GaldeZa.Infra.DB.Sqlite;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprTipoMov : TableAdapter
    {
        public LcdprTipoMov () : base ( Definition.TableName , false )
        {
            InicialValue = true;
            OnBeforeLoadValues += CiapBemTipoMov_OnBeforeLoadValues;
        }

        private void CiapBemTipoMov_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Ids here are literal integers, so a new entry needs its own number, for example 6,
            // distinct from 1 to 5.
            InicialValues = new List<TableAdapter>
            {
                new LcdprTipoMov{ Id = 1, Descricao = "Condômino" }, 
                new LcdprTipoMov{ Id = 2, Descricao = "Arrendador" }, 
                new LcdprTipoMov{ Id = 3, Descricao = "Parceiro" }, 
                new LcdprTipoMov{ Id = 4, Descricao = "Comodante" }, 
                new LcdprTipoMov{ Id = 5, Descricao = "Outro" } 
            };
        }

        /// <summary>
        /// Built with the same argument pattern as the ID columns of the other adapters, except
        /// that the last flag here is false.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32 , 3 , 0, true, false);
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
      
        TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 100);
        public string Descricao { get { return m_Descricao.GetString(); } set { m_Descricao.Value = value; } }
        
        public struct Definition
        {
            public static readonly string TableName = "LcdprTipoMov";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Descricao = "Descricao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string Descricao = "Descricao";
        }
    }
}
