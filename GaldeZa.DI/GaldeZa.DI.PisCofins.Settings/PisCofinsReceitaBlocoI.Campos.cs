/*
 * Declares the seven column fields of the PisCofinsReceitaBlocoI table adapter. Its constructor
 * binds the adapter to the table named by Definition.TableName, marks Codigo as the initial field
 * with an initial value of true, and attaches a handler to the OnBeforeLoadValues event.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Data.SqlClient;

namespace GaldeZa.DI.PisCofins.Settings
{
    public partial class PisCofinsReceitaBlocoI : TableAdapter
    {

        /// <summary>
        /// Id is the only field given extra numeric and boolean arguments.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Codigo, Descricao and Registro pass a plain number (100, 4000, 10) where the others pass
        /// a DbType.
        /// </summary>
        TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 100);
        TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 4000);
        TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);
        TableAdapterField m_Registro = new TableAdapterField(FieldsName.Registro, FieldsDescription.Registro, 10);
        TableAdapterField m_NumeroCampo = new TableAdapterField(FieldsName.NumeroCampo, FieldsDescription.NumeroCampo, DbType.Int32);

        public PisCofinsReceitaBlocoI()
            : base(Definition.TableName, false)
        {
            InicialFieldName = FieldsName.Codigo;
            InicialValue = true;
            // Attached in the constructor, so the handler is in place before any other member of
            // this instance can run.
            OnBeforeLoadValues += PisCofinsReceitaBlocoI_OnBeforeLoadValues;
        }
    }
}
