/*
 * Maps one CiapEncerramento row to typed properties and keeps its CiapEncerramentoDetalhe lines in
 * step with it through table-adapter events. Each property reads and writes its own
 * TableAdapterField, built with the column name from FieldsName and the label from
 * FieldsDescription. Before an insert, the record must have a period and must not repeat a Fechado
 * record for the same entity and dates. After an insert or an update, every detail line gets this
 * record's Id and is saved. After a select, the detail list is reloaded from the database by that
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1;
using MideRel.Comum;
using System.Windows.Forms;
using System.Linq.Expressions;
using GaldeZa.Tipos;
using GaldeZa.Comum;

namespace GaldeZa.DI.Ciap
{
    #region Lista Item Cadastro
    /// <summary>
    /// Classe <c>CiapEncerramento</c> representa a tabela CiapEncerramento
    /// </summary>  
    public partial class CiapEncerramento : TableAdapter
    {

        #region Constructors


        /// <summary>
        /// Construtor da classe do item da lista de cadastro
        /// </summary>
        public CiapEncerramento() : base(@Definition.TableName, false)
        {
            // Handlers are wired in the constructor so every instance runs them. Insert and update
            // both end in the same after-save handler, but only the insert path gets the
            // validation checks.
            this.OnAfterSelect += new TableAdapterEventHandler(CiapEncerramento_OnAfterSelect);
            this.OnBeforeAdd += new TableAdapterEventHandler(CiapEncerramento_OnBeforeAdd);
            this.OnAfterAdd += new TableAdapterEventHandler(CiapEncerramento_OnAfterSave);
            this.OnBeforeUpdate += new TableAdapterEventHandler(CiapEncerramento_OnBeforeUpdate);
            this.OnAfterUpdate += new TableAdapterEventHandler(CiapEncerramento_OnAfterSave);

            // Starts with an empty list rather than null so the ForEach in the after-save handler
            // works for a record saved with no detail lines.
            this.CiapEncerramentoDetalheList = new List<CiapEncerramentoDetalhe>();
        }

        /// <summary>
        /// Runs only before an insert, so an update skips both checks. ValidateFields goes first,
        /// so a record with no period fails with that message before the database is searched for
        /// duplicates.
        /// </summary>
        private void CiapEncerramento_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
            HasExistsEncerramento();
        }

        private void ValidateFields()
        {
            // A PeriodoId of 0 is taken to mean no period was chosen. Any non-zero value passes,
            // with no check that such a period exists.
            if (PeriodoId == 0)
                throw new Exception("Favor selecionar um período de apuração.");
        }

        /// <summary>
        /// Loads every CiapEncerramento row and looks for one with the same EntidadeId, DataRefIn
        /// and DataReffn whose status is Fechado. A match with any other status does not block the
        /// insert, so several records that are not Fechado can exist for one entity and period. The
        /// dates are compared with ==, so two periods whose times of day differ count as different.
        /// </summary>
        private void HasExistsEncerramento()
        {
            if (DBGaldeZa.GetAll<CiapEncerramento>().Exists(c => c.EntidadeId == this.EntidadeId && c.DataRefIn == this.DataRefIn && c.DataReffn == this.DataReffn && c.EncerramentoStatusEnum == CiapEncerramentoStatusEnum.Fechado ))
                throw new Exception(string.Format("Já existe um encerramento para esta entidade e período !"));
        }

        /// <summary>
        /// Shared by the after-add and after-update events. The parent key is copied onto every
        /// line before SaveLines runs, so lines built in memory reach the database linked to this
        /// record. Saving first would store them with whatever CiapEncerramentoId they held before.
        /// </summary>
        private void CiapEncerramento_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            CiapEncerramentoDetalheList.ForEach(c => c.CiapEncerramentoId = this.Id );

            SaveLines(CiapEncerramentoDetalheList);
        }

        private void CiapEncerramento_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// After each select, replaces the detail list with the rows whose CiapEncerramentoId
        /// equals this Id, so any unsaved lines in the old list are dropped. The filter uses the Id
        /// that was just loaded, which is why this runs after the select and not before it.
        /// </summary>
        private void CiapEncerramento_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            this.CiapEncerramentoDetalheList = DBGaldeZa.GetAll<CiapEncerramentoDetalhe>(new KeyValuePair<string, object>(CiapEncerramentoDetalhe.FieldsName.CiapEncerramentoId, Id));
        }

        /// <summary>
        /// Estrutura da tabela do item da lista de cadastro
        /// </summary>    
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela
            /// </summary> 
            public static readonly string TableName = @"CiapEncerramento";
        }

        /// <summary>
        /// Estrutura com os nomes dos campos da tabela
        /// </summary>        
        public struct FieldsName
        {
        
            /// <summary>
            /// Column names used to build each TableAdapterField below. The select handler uses
            /// CiapEncerramentoDetalhe.FieldsName.CiapEncerramentoId in the same way to query the
            /// child table.
            /// </summary>
            public static readonly string Id = "Id";
          
            public static readonly string EncerramentoStatusId = "EncerramentoStatusId";
          
            public static readonly string EntidadeId = "EntidadeId";
         
            public static readonly string PeriodoId = "PeriodoId";
       


            public static readonly string DataRefIn = "DataRefIn";
         
            public static readonly string DataReffn = "DataReffn";

            public static readonly string SaldoICMS = "SaldoICMS";

            public static readonly string TotalPrevisaoApropriacao = "TotalPrevisaoApropriacao";

            public static readonly string TotalTributadoExportacao = "TotalTributadoExportacao";

            public static readonly string TotalSaidasPeriodo = "TotalSaidasPeriodo";

            public static readonly string IndiceApropriacao = "IndiceApropriacao";

            public static readonly string TotalApropriadoSaldo = "TotalApropriadoSaldo";

            public static readonly string TotalApropriado = "TotalApropriado";

            public static readonly string TotalDevolucoesPeriodo = "TotalDevolucoesPeriodo";

            public static readonly string TotalOutrosCreditosCiap = "TotalOutrosCreditosCiap";

        }

        /// <summary>
        /// Estrutura com as descrições dos campos da tabela
        /// </summary>        
        public struct FieldsDescription
        {
  
            /// <summary>
            /// Labels paired with the column names above and passed as the second argument of each
            /// TableAdapterField. Nothing shown here uses them in a query.
            /// </summary>
            public static readonly string Id =  "Id";

            public static readonly string EncerramentoStatusId = "Situação";

            public static readonly string EntidadeId = "Entidade";
      
            public static readonly string PeriodoId = "Periodo";
       

            public static readonly string DataRefIn =  "Data Inicial";

            public static readonly string DataReffn = "Data Final";

            public static readonly string SaldoICMS = "Saldo ICMS";

            public static readonly string TotalPrevisaoApropriacao = "Total Previsao Apropriação";

            public static readonly string TotalTributadoExportacao = "Total Tributado Exportação";

            public static readonly string TotalSaidasPeriodo = "Total Saidas Periodo";

            public static readonly string IndiceApropriacao = "Índice Apropriação";

            public static readonly string TotalApropriadoSaldo = "Total Apropriado Saldo";

            public static readonly string TotalApropriado = "Total Apropriado";

            public static readonly string TotalDevolucoesPeriodo = "TotalDevolucoesPeriodo";

            public static readonly string TotalOutrosCreditosCiap = "Total Outros Créditos CIAP";

         }

        #endregion

        #region Fields
        /// <summary>
        /// Only the Id field is built with the extra 11, 0, true, true arguments. Its value is what
        /// the after-save handler copies to the detail lines and what the select handler queries
        /// by.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField( FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
              private TableAdapterField m_EncerramentoStatusId = new TableAdapterField( FieldsName.EncerramentoStatusId, FieldsDescription.EncerramentoStatusId, DbType.Int32);
              private TableAdapterField m_EntidadeId = new TableAdapterField( FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
              private TableAdapterField m_PeriodoId = new TableAdapterField( FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
              private TableAdapterField m_DataRefIn = new TableAdapterField( FieldsName.DataRefIn, FieldsDescription.DataRefIn, DbType.DateTime);
              private TableAdapterField m_DataReffn = new TableAdapterField( FieldsName.DataReffn, FieldsDescription.DataReffn, DbType.DateTime);
              private TableAdapterField m_SaldoICMS = new TableAdapterField( FieldsName.SaldoICMS, FieldsDescription.SaldoICMS, DbType.Decimal, 19 , 2);
              private TableAdapterField m_TotalPrevisaoApropriacao = new TableAdapterField( FieldsName.TotalPrevisaoApropriacao, FieldsDescription.TotalPrevisaoApropriacao, DbType.Decimal, 19 , 2);
              private TableAdapterField m_TotalTributadoExportacao = new TableAdapterField( FieldsName.TotalTributadoExportacao, FieldsDescription.TotalTributadoExportacao, DbType.Decimal, 19 , 2);
              private TableAdapterField m_TotalSaidasPeriodo = new TableAdapterField( FieldsName.TotalSaidasPeriodo, FieldsDescription.TotalSaidasPeriodo, DbType.Decimal, 19 , 2);
              /// <summary>
              /// IndiceApropriacao is the only decimal here whose last argument is 6. Every other
              /// decimal uses 2.
              /// </summary>
              private TableAdapterField m_IndiceApropriacao = new TableAdapterField( FieldsName.IndiceApropriacao, FieldsDescription.IndiceApropriacao, DbType.Decimal, 19 , 6);
              private TableAdapterField m_TotalApropriadoSaldo = new TableAdapterField( FieldsName.TotalApropriadoSaldo, FieldsDescription.TotalApropriadoSaldo, DbType.Decimal, 19 , 2);
              private TableAdapterField m_TotalApropriado = new TableAdapterField( FieldsName.TotalApropriado, FieldsDescription.TotalApropriado, DbType.Decimal, 19 , 2);
              private TableAdapterField m_TotalDevolucoesPeriodo = new TableAdapterField( FieldsName.TotalDevolucoesPeriodo, FieldsDescription.TotalDevolucoesPeriodo, DbType.Decimal, 19 , 2);
              private TableAdapterField m_TotalOutrosCreditosCiap = new TableAdapterField( FieldsName.TotalOutrosCreditosCiap, FieldsDescription.TotalOutrosCreditosCiap, DbType.Decimal, 19 , 2);
        
        #endregion

        #region Properties
               /// <summary>
        /// Propriedade responsável pelo controle do campo Id
        /// </summary>     
        public int Id   
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                  m_Id.Value = value;
            }    
        }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo EncerramentoStatusId
    /// </summary>    
public int EncerramentoStatusId   
    {
        get
        {
            return  m_EncerramentoStatusId.GetInt32();
        }
        set
        {
              m_EncerramentoStatusId.Value = value;
        }    
    }

 /// <summary>
 /// Typed view of EncerramentoStatusId with no storage of its own: both get and set go through
 /// m_EncerramentoStatusId. The getter casts the raw int, and a C# cast to an enum does not fail,
 /// so a stored number with no matching member comes back as an unnamed enum value rather than as
 /// an error.
 /// </summary>
 public CiapEncerramentoStatusEnum EncerramentoStatusEnum
        {
            get
            {
                return (CiapEncerramentoStatusEnum)EncerramentoStatusId;  
            }
            set
            {
                // Writing the enum updates EncerramentoStatusId, so HasExistsEncerramento sees the
                // new status through that same field when it compares existing rows against
                // CiapEncerramentoStatusEnum.Fechado.
                EncerramentoStatusId = value.To<int>();
            }
        }         

      /// <summary>
    /// Propriedade responsável pelo controle do campo EntidadeId
    /// </summary>    
public int EntidadeId   
    {
        get
        {
            return  m_EntidadeId.GetInt32();
        }
        set
        {
              m_EntidadeId.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo PeriodoId
    /// </summary>    
public int PeriodoId   
    {
        get
        {
            return  m_PeriodoId.GetInt32();
        }
        set
        {
              m_PeriodoId.Value = value;
        }    
    }   

      /// <summary>
    /// Propriedade responsável pelo controle do campo DataRefIn
    /// </summary>    
public DateTime DataRefIn   
    {
        get
        {
            return  m_DataRefIn.GetDateTime();
        }
        set
        {
              m_DataRefIn.Value = value;
        }    
    }

      /// <summary>
    /// Propriedade responsável pelo controle do campo DataReffn
    /// </summary>    
public DateTime DataReffn   
    {
        get
        {
            return  m_DataReffn.GetDateTime();
        }
        set
        {
              m_DataReffn.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo SaldoICMS
    /// </summary>    
public decimal SaldoICMS   
    {
        get
        {
            return  m_SaldoICMS.GetDecimal();
        }
        set
        {
              m_SaldoICMS.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo TotalPrevisaoApropriacao
    /// </summary>    
public decimal TotalPrevisaoApropriacao   
    {
        get
        {
            return  m_TotalPrevisaoApropriacao.GetDecimal();
        }
        set
        {
              m_TotalPrevisaoApropriacao.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo TotalTributadoExportacao
    /// </summary>    
public decimal TotalTributadoExportacao   
    {
        get
        {
            return  m_TotalTributadoExportacao.GetDecimal();
        }
        set
        {
              m_TotalTributadoExportacao.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo TotalSaidasPeriodo
    /// </summary>    
public decimal TotalSaidasPeriodo   
    {
        get
        {
            return  m_TotalSaidasPeriodo.GetDecimal();
        }
        set
        {
              m_TotalSaidasPeriodo.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo IndiceApropriacao
    /// </summary>    
public decimal IndiceApropriacao   
    {
        get
        {
            return  m_IndiceApropriacao.GetDecimal();
        }
        set
        {
              m_IndiceApropriacao.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo TotalApropriadoSaldo
    /// </summary>    
public decimal TotalApropriadoSaldo   
    {
        get
        {
            return  m_TotalApropriadoSaldo.GetDecimal();
        }
        set
        {
              m_TotalApropriadoSaldo.Value = value;
        }    
    }

      /// <summary>
    /// Propriedade responsável pelo controle do campo TotalApropriado
    /// </summary>    
public decimal TotalApropriado   
    {
        get
        {
            return  m_TotalApropriado.GetDecimal();
        }
        set
        {
              m_TotalApropriado.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo TotalDevolucoesPeriodo
    /// </summary>    
public decimal TotalDevolucoesPeriodo   
    {
        get
        {
            return  m_TotalDevolucoesPeriodo.GetDecimal();
        }
        set
        {
              m_TotalDevolucoesPeriodo.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo TotalOutrosCreditosCiap
    /// </summary>    
public decimal TotalOutrosCreditosCiap   
    {
        get
        {
            return  m_TotalOutrosCreditosCiap.GetDecimal();
        }
        set
        {
              m_TotalOutrosCreditosCiap.Value = value;
        }    
    }
        #endregion
        /// <summary>
        /// Detail rows of this record. The select handler fills this list, and lines added to it
        /// before an insert or update are given this record's Id and saved by the after-save
        /// handler.
        /// </summary>
        public List<CiapEncerramentoDetalhe> CiapEncerramentoDetalheList { get; set; }
    }
    #endregion
}
