/*
 * Maps one CiapEncerramentoDetalhe row to typed properties and manages its CiapEncerramentoG126
 * child rows. As in the parent table, each property reads and writes its own TableAdapterField,
 * named from FieldsName and labeled from FieldsDescription. Children are linked to this row by
 * copying ID into their IDImobilizado column. The after-add handler does this and then saves them,
 * and CarregarFilhos reads them back with a query on that same column. No event in this class
 * calls CarregarFilhos, so the child list stays as it is until that method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Obberel.DI;
using Obberel.DI.B1;
using MideRel.Comum;
using System.Windows.Forms;
using System.Linq.Expressions;
using GaldeZa.Tipos;
using GaldeZa.Comum;
using GaldeZa.DI.Ciap;

namespace GaldeZa.DI.Ciap
{
    #region Lista Item Cadastro
    /// <summary>
    /// Classe <c>CiapEncerramentoDetalhe</c> representa a tabela CiapEncerramentoDetalhe
    /// </summary>  
    public partial class CiapEncerramentoDetalhe : TableAdapter
    {

        #region Constructors


        /// <summary>
        /// Construtor da classe do item da lista de cadastro
        /// </summary>
        public CiapEncerramentoDetalhe() : base(@Definition.TableName, false)
        {
            // Only the after-add event is handled, so child rows are written when this row is
            // inserted and not when it is updated.
            this.OnAfterAdd += new TableAdapterEventHandler(CiapEncerramentoDetalhe_OnAfterAdd);
            
            // Starts as an empty list rather than null so the ForEach in the after-add handler
            // works when there are no children.
            CiapEncerramentoG126List = new List<CiapEncerramentoG126 >();
        }

        /// <summary>
        /// Runs after the insert so that ID holds this row's key before it is copied onto each
        /// child. Every child is set to eState.Insert, whatever state it had, and then all of them
        /// are saved through SaveLines. Children loaded by CarregarFilhos and still in the list are
        /// therefore sent as inserts too.
        /// </summary>
        void CiapEncerramentoDetalhe_OnAfterAdd(object sender, System.EventArgs e)
        {
            CiapEncerramentoG126List.ForEach(c => { c.IDImobilizado = this.ID; c.StateRecord = eState.Insert; });
            this.SaveLines(CiapEncerramentoG126List);
        }
        /// <summary>
        /// Estrutura da tabela do item da lista de cadastro
        /// </summary>    
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela
            /// </summary> 
            public static readonly string TableName = @"CiapEncerramentoDetalhe";
        }

        /// <summary>
        /// Estrutura com os nomes dos campos da tabela
        /// </summary>        
        public struct FieldsName
        {
        
            /// <summary>
            /// Column names for the fields below. This table's key column is ID, while the parent
            /// uses Id. CiapEncerramentoId is the column the parent's select handler filters on.
            /// </summary>
            public static readonly string ID = "ID";
          
            public static readonly string CiapEncerramentoId = "CiapEncerramentoId";
          
            public static readonly string CiapBemId = "CiapBemId";
         
            public static readonly string CodBem = "CodBem";
         
            public static readonly string DescricaoBem = "DescricaoBem";


            public static readonly string CiapBemMovCreditosId = "CiapBemMovCreditosId";
         
            public static readonly string DataMov = "DataMov";
         
            public static readonly string ParcelaId = "ParcelaId";

            public static readonly string SaldoICMS = "SaldoICMS";

            public static readonly string ValorPrevistoApropriacao = "ValorPrevistoApropriacao";

            public static readonly string IndiceApropriacao = "IndiceApropriacao";

            public static readonly string ValorParcelaApropriacao = "ValorParcelaApropriacao";

        }

        /// <summary>
        /// Estrutura com as descrições dos campos da tabela
        /// </summary>        
        public struct FieldsDescription
        {
  
            /// <summary>
            /// Display labels paired with the names above; several of them simply repeat the column
            /// name.
            /// </summary>
            public static readonly string ID =  "ID";

            public static readonly string CiapEncerramentoId = "CiapEncerramentoId";

            public static readonly string CiapBemId = "CiapBemId";
      
            public static readonly string CodBem = "Código";
       
            public static readonly string DescricaoBem = "Descrição";
       

            public static readonly string CiapBemMovCreditosId =  "CiapBemMovCreditosId";

            public static readonly string DataMov = "Data ";

            public static readonly string ParcelaId = "Parcela";

            public static readonly string SaldoICMS = "SaldoICMS";

            public static readonly string ValorPrevistoApropriacao = "Valor Previsto Apropriacao";

            public static readonly string IndiceApropriacao = "Índice Apropriacao";

            public static readonly string ValorParcelaApropriacao = "Valor Parcela Apropriacao";
         }

        #endregion
        #region Fields
        /// <summary>
        /// The key field, built with the same extra arguments as the parent's Id. Its value becomes
        /// IDImobilizado on every child row.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField( FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
              private TableAdapterField m_CiapEncerramentoId = new TableAdapterField( FieldsName.CiapEncerramentoId, FieldsDescription.CiapEncerramentoId, DbType.Int32);
              private TableAdapterField m_CiapBemId = new TableAdapterField( FieldsName.CiapBemId, FieldsDescription.CiapBemId, DbType.Int32);
              /// <summary>
              /// CodBem and DescricaoBem are built with a number where the other fields here pass a
              /// DbType.
              /// </summary>
              private TableAdapterField m_CodBem = new TableAdapterField( FieldsName.CodBem, FieldsDescription.CodBem, 100);
              private TableAdapterField m_DescricaoBem = new TableAdapterField( FieldsName.DescricaoBem, FieldsDescription.DescricaoBem, 200);
              private TableAdapterField m_CiapBemMovCreditosId = new TableAdapterField( FieldsName.CiapBemMovCreditosId, FieldsDescription.CiapBemMovCreditosId, DbType.Int32);
              private TableAdapterField m_DataMov = new TableAdapterField( FieldsName.DataMov, FieldsDescription.DataMov, DbType.DateTime);
              private TableAdapterField m_ParcelaId = new TableAdapterField( FieldsName.ParcelaId, FieldsDescription.ParcelaId, DbType.Int32);
              private TableAdapterField m_SaldoICMS = new TableAdapterField( FieldsName.SaldoICMS, FieldsDescription.SaldoICMS, DbType.Decimal, 19 , 2);
              private TableAdapterField m_ValorPrevistoApropriacao = new TableAdapterField( FieldsName.ValorPrevistoApropriacao, FieldsDescription.ValorPrevistoApropriacao, DbType.Decimal, 19 , 2);
              private TableAdapterField m_IndiceApropriacao = new TableAdapterField( FieldsName.IndiceApropriacao, FieldsDescription.IndiceApropriacao, DbType.Decimal, 19 , 6);
              private TableAdapterField m_ValorParcelaApropriacao = new TableAdapterField( FieldsName.ValorParcelaApropriacao, FieldsDescription.ValorParcelaApropriacao, DbType.Decimal, 19 , 2);
        #endregion
        #region Properties
               /// <summary>
        /// Propriedade responsável pelo controle do campo ID
        /// </summary>     
        public int ID   
        {
            get
            {
                return m_ID.GetInt32();
            }
            set
            {
                  m_ID.Value = value;
            }    
        }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo CiapBemId
    /// </summary>    
public int CiapBemId   
    {
        get
        {
            return  m_CiapBemId.GetInt32();
        }
        set
        {
              m_CiapBemId.Value = value;
        }    
    }   

      /// <summary>
    /// Propriedade responsável pelo controle do campo CodBem
    /// </summary>    
public string CodBem   
    {
        get
        {
            return  m_CodBem.GetString();
        }
        set
        {
              m_CodBem.Value = value;
        }    
    }   

      /// <summary>
    /// Propriedade responsável pelo controle do campo DescricaoBem
    /// </summary>    
public string DescricaoBem   
    {
        get
        {
            return  m_DescricaoBem.GetString();
        }
        set
        {
              m_DescricaoBem.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo CiapEncerramentoId
    /// </summary>    
public int CiapEncerramentoId   
    {
        // Holds the parent's Id. The parent's after-save handler overwrites it on every line
        // before saving, so a value set here by hand is replaced.
        get
        {
            return  m_CiapEncerramentoId.GetInt32();
        }
        set
        {
              m_CiapEncerramentoId.Value = value;
        }    
    }

      /// <summary>
    /// Propriedade responsável pelo controle do campo CiapBemMovCreditosId
    /// </summary>    
public int CiapBemMovCreditosId   
    {
        get
        {
            return  m_CiapBemMovCreditosId.GetInt32();
        }
        set
        {
              m_CiapBemMovCreditosId.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo DataMov
    /// </summary>    
public DateTime DataMov   
    {
        get
        {
            return  m_DataMov.GetDateTime();
        }
        set
        {
              m_DataMov.Value = value;
        }    
    }  

      /// <summary>
    /// Propriedade responsável pelo controle do campo ParcelaId
    /// </summary>    
public int ParcelaId   
    {
        get
        {
            return  m_ParcelaId.GetInt32();
        }
        set
        {
              m_ParcelaId.Value = value;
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
    /// Propriedade responsável pelo controle do campo ValorPrevistoApropriacao
    /// </summary>    
public decimal ValorPrevistoApropriacao   
    {
        get
        {
            return  m_ValorPrevistoApropriacao.GetDecimal();
        }
        set
        {
              m_ValorPrevistoApropriacao.Value = value;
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
    /// Propriedade responsável pelo controle do campo ValorParcelaApropriacao
    /// </summary>    
public decimal ValorParcelaApropriacao   
    {
        get
        {
            return  m_ValorParcelaApropriacao.GetDecimal();
        }
        set
        {
              m_ValorParcelaApropriacao.Value = value;
        }    
    }
        #endregion
        /// <summary>
        /// Child rows linked through IDImobilizado. CarregarFilhos replaces this list as a whole,
        /// and only the after-add handler saves it.
        /// </summary>
        public List<CiapEncerramentoG126> CiapEncerramentoG126List { get; set; }

        /// <summary>
        /// Builds a TableQuery over a newly created CiapEncerramentoG126 that matches IDImobilizado
        /// against this ID, then fills a list from it and assigns that list to
        /// CiapEncerramentoG126List, discarding any children held before. Call it only after ID has
        /// been set, because the filter uses whatever value ID returns at that moment.
        /// </summary>
        public void CarregarFilhos()
        {
            // This object serves only as the query template and the source of FillCollection. It
            // is not itself added to the list.
            CiapEncerramentoG126 cpoItemfilho = DBGaldeZa.CreateObject<CiapEncerramentoG126>();
            TableQuery oQuery = new TableQuery(cpoItemfilho, false);

            oQuery.Where.Add(new QueryParam(cpoItemfilho.Collumns[CiapEncerramentoG126.FieldsName.IDImobilizado], ID));

            // ToList turns the filled result into the list kept on this row, replacing the
            // previous one.
            CiapEncerramentoG126List = cpoItemfilho.FillCollection<CiapEncerramentoG126>(oQuery, null).ToList();
        }


    }
    #endregion
}
