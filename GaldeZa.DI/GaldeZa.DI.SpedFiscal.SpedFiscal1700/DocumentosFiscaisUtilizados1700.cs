/*
 * Maps a 1700 record for one entity, holding a device code, model code, series, sub-series, a
 * start and end device number and an authorization number. It owns a list of
 * DocomentoFiscalInutilizado1710 rows. Before an add, the constructor's handlers stamp the
 * registration date if it is unset. After an add or update, they give every child this Id and save
 * it. Before a remove, they reload the children from the database and remove each one. The public
 * Salvar picks insert or update from Id and hands the row to DBGaldeZa.Save.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1700
{
    public class DocumentosFiscaisUtilizados1700 : TableAdapter
    {
        public DocumentosFiscaisUtilizados1700() : base(Definition.TableName, false)
        {
            // The list is created here so the child-saving loops run over an empty list when no
            // children were added.
            DocomentoFiscalInutilizado1710s = new List<DocomentoFiscalInutilizado1710>();
            // After-add and after-update both go to the private Salvar overload, which saves the
            // children; the public parameterless Salvar writes this row itself.
            this.OnAfterAdd += Salvar;
            this.OnAfterUpdate += Salvar;
            this.OnBeforeAdd += DocumentosFiscaisUtilizados1700_OnBeforeAdd;
            this.OnBeforeRemove += DocumentosFiscaisUtilizados1700_OnBeforeRemove;
        }
        /// <summary>
        /// Id is the only field here declared with the two trailing true arguments. The public
        /// Salvar treats Id greater than 0 as an existing row.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataRegistro = new TableAdapterField(FieldsName.DataRegistro, FieldsDescription.DataRegistro, DbType.DateTime);
        /// <summary>
        /// Stored as a plain Int32; the CodigoDispositivoAutorizadoEnum property converts it to and
        /// from the enum.
        /// </summary>
        private readonly TableAdapterField m_CodigoDispositivoAutorizado = new TableAdapterField(FieldsName.CodigoDispositivoAutorizado, FieldsDescription.CodigoDispositivoAutorizado, DbType.Int32);
        /// <summary>
        /// Text columns pass their length directly: 20 for the model code, 4 for the series and 3
        /// for the sub-series.
        /// </summary>
        private readonly TableAdapterField m_CodModeloSap = new TableAdapterField(FieldsName.CodModeloSap, FieldsDescription.CodModeloSap, 20);
        private readonly TableAdapterField m_SerieDoDispositivo = new TableAdapterField(FieldsName.SerieDoDispositivo, FieldsDescription.SerieDoDispositivo, 4);
        private readonly TableAdapterField m_SubSerieDoDispositivo = new TableAdapterField(FieldsName.SubSerieDoDispositivo, FieldsDescription.SubSerieDoDispositivo, 3);
        private readonly TableAdapterField m_NumeroDispositivoAutorizadoInicial = new TableAdapterField(FieldsName.NumeroDispositivoAutorizadoInicial, FieldsDescription.NumeroDispositivoAutorizadoInicial, DbType.Int32);
        private readonly TableAdapterField m_NumeroDispositivoAutorizadoFinal = new TableAdapterField(FieldsName.NumeroDispositivoAutorizadoFinal, FieldsDescription.NumeroDispositivoAutorizadoFinal, DbType.Int32);
        private readonly TableAdapterField m_NumeroAutorizacao = new TableAdapterField(FieldsName.NumeroAutorizacao, FieldsDescription.NumeroAutorizacao, DbType.Int32);

        /// <summary>
        /// Only when DataRegistro reads as DateTime.MinValue is it replaced with the current local
        /// time, and a date set by the caller is kept. This runs only before an add, so updates
        /// leave the date as it is.
        /// </summary>
        private void DocumentosFiscaisUtilizados1700_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            if (DataRegistro == DateTime.MinValue)
            {
                DataRegistro = DateTime.Now;
            }
        }
        /// <summary>
        /// Reloads from the database instead of using the in-memory list, so every 1710 row whose
        /// Reg1700Id matches this Id is removed, including rows never loaded. It runs before the
        /// parent's own removal.
        /// </summary>
        private void DocumentosFiscaisUtilizados1700_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            LoadRegistros1710();
            DocomentoFiscalInutilizado1710s.ForEach(x => x.Remove());
        }

        /// <summary>
        /// Replaces the list with all 1710 rows whose Reg1700Id equals this Id; children that exist
        /// only in memory are dropped.
        /// </summary>
        public void LoadRegistros1710()
        {
            DocomentoFiscalInutilizado1710s =
                   DBGaldeZa.GetAll<DocomentoFiscalInutilizado1710>(new KeyValuePair<string, object>(
                       DocomentoFiscalInutilizado1710.FieldsName.Reg1700Id, Id));
        }



        /// <summary>
        /// Assigns this Id to every child first, then saves each child, which inserts itself when
        /// its Id is 0 and updates otherwise. Example: with this Id reading 42, a new child and a
        /// child with Id 5 both get Reg1700Id 42; the first is inserted and the second updated.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            DocomentoFiscalInutilizado1710s.ForEach(x => { x.Reg1700Id = Id; });
            DocomentoFiscalInutilizado1710s.ForEach(x => x.Salvar());
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }


        public DateTime DataRegistro
        {
            get => m_DataRegistro.GetDateTime();
            set => m_DataRegistro.Value = value;
        }

        public int CodigoDispositivoAutorizado
        {
            get => m_CodigoDispositivoAutorizado.GetInt32();
            set => m_CodigoDispositivoAutorizado.Value = value;
        }

        /// <summary>
        /// A view over the int column: reading casts the stored number to the enum, and writing
        /// converts the enum back with To&lt;int&gt;.
        /// </summary>
        public CodigoDispositivoAutorizadoEnum CodigoDispositivoAutorizadoEnum
        {
            get => (CodigoDispositivoAutorizadoEnum)this.CodigoDispositivoAutorizado;
            set => this.CodigoDispositivoAutorizado = value.To<int>();
        }
        public string SerieDoDispositivo
        {
            get => m_SerieDoDispositivo.GetString();
            set => m_SerieDoDispositivo.Value = value;
        }

        public string CodModeloSap
        {
            get => m_CodModeloSap.GetString();
            set => m_CodModeloSap.Value = value;
        }

        public string SubSerieDoDispositivo
        {
            get => m_SubSerieDoDispositivo.GetString();
            set => m_SubSerieDoDispositivo.Value = value;
        }

        public int NumeroDispositivoAutorizadoInicial
        {
            get => m_NumeroDispositivoAutorizadoInicial.GetInt32();
            set => m_NumeroDispositivoAutorizadoInicial.Value = value;
        }

        public int NumeroDispositivoAutorizadoFinal
        {
            get => m_NumeroDispositivoAutorizadoFinal.GetInt32();
            set => m_NumeroDispositivoAutorizadoFinal.Value = value;
        }

        public int NumeroAutorizacao
        {
            get => m_NumeroAutorizacao.GetInt32();
            set => m_NumeroAutorizacao.Value = value;
        }

        /// <summary>
        /// Children owned by this record, created empty by the constructor and filled by
        /// LoadRegistros1710 or by the caller before saving.
        /// </summary>
        public List<DocomentoFiscalInutilizado1710> DocomentoFiscalInutilizado1710s { get; set; }


        /// <summary>
        /// An Id above 0 gives Update, and anything else gives Insert; DBGaldeZa.Save then writes
        /// this row.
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
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DocumentosFiscaisUtilizados1700";
        }

        /// <summary>
        /// Column names used to declare the fields above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataRegistro = "DataRegistro";
            public static readonly string CodigoDispositivoAutorizado = "CodigoDispositivoAutorizado";
            public static readonly string SerieDoDispositivo = "SerieDoDispositivo";
            public static readonly string SubSerieDoDispositivo = "SubSerieDoDispositivo";
            public static readonly string CodModeloSap = "CodModeloSap";
            public static readonly string NumeroDispositivoAutorizadoInicial = "NumeroDispositivoAutorizadoInicial";
            public static readonly string NumeroDispositivoAutorizadoFinal = "NumeroDispositivoAutorizadoFinal";
            public static readonly string NumeroAutorizacao = "NumeroAutorizacao";
        }

        /// <summary>
        /// Display labels shown for each field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataRegistro = "Data Registro";
            public static readonly string CodModeloSap = "Modelo (SAP)";
            public static readonly string CodigoDispositivoAutorizado = "Codigo Dispositivo Autorizado";
            public static readonly string SerieDoDispositivo = "Série Do Dispositivo";
            public static readonly string SubSerieDoDispositivo = "Sub-Série Do Dispositivo";
            public static readonly string NumeroDispositivoAutorizadoInicial = "Número Dispositivo Autorizado (Inícial)";
            public static readonly string NumeroDispositivoAutorizadoFinal = "Número Dispositivo Autorizado (Final)";
            public static readonly string NumeroAutorizacao = "Número Autorização";
        }
    }
}
