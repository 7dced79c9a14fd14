/*
 * Maps the IbgeCodeCancelTxt table onto a TableAdapter whose four columns are TableAdapterField
 * instances exposed through typed properties. The constructor turns on initial values and hooks
 * OnBeforeLoadValues, whose handler supplies fixed cancellation reasons as seed rows. Each seed
 * row is an instance of this class, filled through the same properties and appended to
 * InicialValues.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using static Obberel.DI.TableAdapter;

namespace GaldeZa.DI.Nfse
{
    public class IbgeCodeCancelTxt : TableAdapter
    {
        #region Definition

        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "IbgeCodeCancelTxt";
        }
        #endregion

        #region definição das colunas

        /// <summary>
        /// Column names; FieldsDescription pairs each with its display label.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IbgeCode = "IbgeCode";
            public static readonly string CancelId = "CancelId";
            public static readonly string CancelDescription = "CancelDescription";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IbgeCode = "Código do Ibge";
            public static readonly string CancelId = "Código de Cancelamento";
            public static readonly string CancelDescription = "Descrição de Cancelamento";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0);
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, FieldsDescription.IbgeCode, 7);
        private readonly TableAdapterField m_CancelId = new TableAdapterField(FieldsName.CancelId, FieldsDescription.CancelId, DbType.Int32);
        private readonly TableAdapterField m_CancelDescription = new TableAdapterField(FieldsName.CancelDescription, FieldsDescription.CancelDescription, 256);

        #endregion

        public IbgeCodeCancelTxt()
            : base(Definition.TableName)
        {
            // Enables initial values; the load handler below is what fills InicialValues.
            InicialValue = true;

            this.OnBeforeLoadValues += new TableAdapterEventHandler(CodCancel_OnBeforeLoadValues);
        }

        /// <summary>
        /// Builds three rows for IBGE code "3505708" with CancelId 1 to 3 and their descriptions,
        /// numbers them and adds them to InicialValues.
        /// </summary>
        private void CodCancel_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            var teste = new List<IbgeCodeCancelTxt>
            {
                new IbgeCodeCancelTxt { IbgeCode = "3505708", CancelId = 1, CancelDescription = "Cancelamento do Serviço"},
                new IbgeCodeCancelTxt { IbgeCode = "3505708", CancelId = 2, CancelDescription = "Dados Incorretos"},
                new IbgeCodeCancelTxt { IbgeCode = "3505708", CancelId = 3, CancelDescription = "Substituição."}
            };
            // The counter starts at 0 and is pre-incremented, so the rows get Id 1, 2 and 3 in
            // list order; reordering the list changes which row gets which Id.
            var id = 0;
            teste.ForEach(c => c.Id = ++id);
            
            InicialValues.AddRange(teste);
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the table name, flag and handler are
        /// set before CopyBy takes the source's values.
        /// </summary>
        public IbgeCodeCancelTxt(IbgeCodeCancelTxt IbgeCodeCancelTxt)
           : this()
        {
            CopyBy(IbgeCodeCancelTxt);
        }
        /// <summary>
        /// Each property stores into its backing field; the getters read it back through GetInt32
        /// or GetString.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public string IbgeCode
        {
            get { return m_IbgeCode.GetString(); }
            set { m_IbgeCode.Value = value; }
        }

        public int CancelId
        {
            get { return m_CancelId.GetInt32(); }
            set { m_CancelId.Value = value; }
        }

        public string CancelDescription
        {
            get { return m_CancelDescription.GetString(); }
            set { m_CancelDescription.Value = value; }
        }

         
    }
    
        
}
