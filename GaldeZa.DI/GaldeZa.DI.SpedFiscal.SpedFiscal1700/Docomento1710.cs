/*
 * Maps one 1710 row, a start and end device number, linked to its parent
 * DocumentosFiscaisUtilizados1700 record through Reg1700Id. Before an add or an update, the state
 * is switched to Update when an Id already exists. Salvar picks Insert or Update from Id and
 * writes the row. The parent sets Reg1700Id and calls Salvar for each child, and it finds children
 * to load or remove by filtering on Reg1700Id.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1700
{
    public class DocomentoFiscalInutilizado1710 : TableAdapter
    {
        public DocomentoFiscalInutilizado1710() : base(Definition.TableName, false)
        {
            // The same handler serves both add and update, so an add issued for an object that
            // already has an Id is turned into an update.
            OnBeforeAdd += DocomentoFiscalInutilizado1710_OnBeforeUpdate;
            OnBeforeUpdate += DocomentoFiscalInutilizado1710_OnBeforeUpdate;
        }

        private void DocomentoFiscalInutilizado1710_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            // When Id is 0 or below the state is left as it was, so a genuine add keeps its state.
            if (this.Id > 0)
            {
                StateRecord = eState.Update;
            }
        }

        public struct Definition
        {
            public static readonly string TableName = "DocomentoFiscalInutilizado1710";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        /// <summary>
        /// Key of the parent DocumentosFiscaisUtilizados1700 row; the parent overwrites it with its
        /// own Id just before saving its children.
        /// </summary>
        private readonly TableAdapterField m_Reg1700Id = new TableAdapterField(FieldsName.Reg1700Id, FieldsDescription.Reg1700Id, DbType.Int32);
        public int Reg1700Id
        {
            get => m_Reg1700Id.GetInt32();
            set => m_Reg1700Id.Value = value;
        }

        private readonly TableAdapterField m_NumDispositivoAtualizadoInicial = new TableAdapterField(FieldsName.NumDispositivoAtualizadoInicial, FieldsDescription.NumDispositivoAtualizadoInicial, DbType.Int32);
        public int NumDispositivoAtualizadoInicial
        {
            get => m_NumDispositivoAtualizadoInicial.GetInt32();
            set => m_NumDispositivoAtualizadoInicial.Value = value;
        }

        private readonly TableAdapterField m_NumDispositivoAtualizadoFinal = new TableAdapterField(FieldsName.NumDispositivoAtualizadoFinal, FieldsDescription.NumDispositivoAtualizadoFinal, DbType.Int32);

        public int NumDispositivoAtualizadoFinal
        {
            get => m_NumDispositivoAtualizadoFinal.GetInt32();
            set => m_NumDispositivoAtualizadoFinal.Value = value;
        }


        /// <summary>
        /// Chooses Insert for Id 0 and Update for an Id such as 12, then writes the row through
        /// DBGaldeZa.Save.
        /// </summary>
        public void Salvar()
        {
            if (this.Id > 0)
            {
                StateRecord = eState.Update;
            }
            else
            {
                StateRecord = eState.Insert;
            }

            DBGaldeZa.Save(this);
        }

        /// <summary>
        /// Column names used to declare the fields. The parent filters on Reg1700Id to load this
        /// class's rows.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Reg1700Id = "Reg1700Id";
            public static readonly string NumDispositivoAtualizadoInicial = "NumDispositivoAtualizadoInicial";
            public static readonly string NumDispositivoAtualizadoFinal = "NumDispositivoAtualizadoFinal";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string Reg1700Id = "Reg1700Id";
            public static readonly string NumDispositivoAtualizadoInicial = "Num. Dispositivo Atualizado (Inicial)";
            public static readonly string NumDispositivoAtualizadoFinal = "Num. Dispositivo Atualizado (Final)";
        }
    }
}
