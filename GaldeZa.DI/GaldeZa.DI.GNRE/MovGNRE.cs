/*
 * Maps one row of the "MovGNRE" table through the TableAdapter base. FieldsName holds the column
 * names and FieldsDescription the display labels. Each private TableAdapterField binds a column to
 * its type or length, and each public property reads or writes through its field. The constructor
 * hooks ValidField to the before-add and before-update events, so every insert and update is
 * checked against the period, required keys and number rules. It also presets Tipo. GetByEntity
 * and GetByKey load records back through TableQuery filters or the key.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Fiscal;
using GaldeZa.DI.OmissaoIcms;
using static TaxOne.Tipos.ConvertExtentions;
namespace GaldeZa.DI.GNRE
{
    public class MovGNRE : TableAdapter
    {
        
        /// <summary>
        /// These are the column names used by the TableAdapterField declarations below. Changing a
        /// value here changes which database column is read or written.
        /// </summary>
        public struct FieldsName
        {
            
            public static readonly string ID = "ID";

            public static readonly string Entidade = "Entidade";

            public static readonly string PeriodoApuracao = "PeriodoApuracao";

            /// <summary>
            /// The property is called UFSubstituto, but the column it maps to is "UF".
            /// </summary>
            public static readonly string UFSubstituto = "UF";

            public static readonly string IESubstituto = "IESubstituto";

            public static readonly string UFFavorecida = "UFFavorecida";

            public static readonly string Banco = "Banco";

            public static readonly string Agencia = "Agencia";

            public static readonly string DataGNRE = "DataGNRE";

            public static readonly string NumeroGNRE = "NumeroGNRE";

            public static readonly string Valor = "Valor";            

            public static readonly string Vencimento = "Vencimento";

            public static readonly string MesAnoRef = "MesAnoRef";

            public static readonly string Convenio = "Convenio";

            public static readonly string Tipo = "Tipo";
            
            public static readonly string ObjType = "ObjType";
            
            public static readonly string DocEntry = "DocEntry";
            
            public static readonly string NumeroAutenticacao = "NumeroAutenticacao";
        }
        
        /// <summary>
        /// These are the labels given to each field. Some differ from the column name, such as
        /// "Numero" for NumeroGNRE.
        /// </summary>
        public struct FieldsDescription
        {
            
            public static readonly string ID = "ID";

            public static readonly string Entidade = "Entidade";

            public static readonly string PeriodoApuracao = "Periodo Apuração";

            public static readonly string UFSubstituto = "UF";

            public static readonly string IESubstituto = "IE Substituto";

            public static readonly string UFFavorecida = "UF Favorecida";

            public static readonly string Banco = "Banco";

            public static readonly string Agencia = "Agencia";

            public static readonly string DataGNRE = "Data";

            public static readonly string NumeroGNRE = "Numero";

            public static readonly string Valor = "Valor";

            public static readonly string Vencimento = "Vencimento";

            public static readonly string MesAnoRef = "Mês AnoRef";

            public static readonly string Convenio = "Convênio";

            public static readonly string Tipo = "Tipo";
            
            public static readonly string ObjType = "Objeto";
            
            public static readonly string DocEntry = "Documento";

            public static readonly string NumeroAutenticacao = "Numero Autenticação";
        }
        
        #region fields
        
        /// <summary>
        /// The key column is the only field declared with the longer constructor and no
        /// description. GetByKey(int) writes to it before loading.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID , null, DbType.Int32, 11, 0, true, true);
        
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        
        private TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, DbType.Int32);
        
        /// <summary>
        /// String columns pass a maximum length instead of a DbType: 3 for UF codes, 20 for IE, and
        /// up to 100 for the authentication number.
        /// </summary>
        private TableAdapterField m_UFSubstituto = new TableAdapterField(FieldsName.UFSubstituto, FieldsDescription.UFSubstituto, 3);
        
        private TableAdapterField m_IESubstituto = new TableAdapterField(FieldsName.IESubstituto, FieldsDescription.IESubstituto, 20);
        
        private TableAdapterField m_UFFavorecida = new TableAdapterField(FieldsName.UFFavorecida, FieldsDescription.UFFavorecida, 3);
        
        private TableAdapterField m_Banco = new TableAdapterField(FieldsName.Banco, FieldsDescription.Banco, 30);

        private TableAdapterField m_Agencia = new TableAdapterField(FieldsName.Agencia, FieldsDescription.Agencia, 30);
        
        private TableAdapterField m_DataGNRE = new TableAdapterField(FieldsName.DataGNRE, FieldsDescription.DataGNRE, DbType.DateTime);
        
        private TableAdapterField m_NumeroGNRE = new TableAdapterField(FieldsName.NumeroGNRE, FieldsDescription.NumeroGNRE, 30);
        
        private TableAdapterField m_Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);
        
        private TableAdapterField m_Vencimento = new TableAdapterField(FieldsName.Vencimento, FieldsDescription.Vencimento, DbType.DateTime);
        
        /// <summary>
        /// The property is named MesAno, but its column is "MesAnoRef".
        /// </summary>
        private TableAdapterField m_MesAno = new TableAdapterField(FieldsName.MesAnoRef, FieldsDescription.MesAnoRef, DbType.DateTime);
        
        private TableAdapterField m_Convenio = new TableAdapterField(FieldsName.Convenio, FieldsDescription.Convenio, 40);
        
        private TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 10);
        
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        
        private TableAdapterField m_NumeroAutenticacao = new TableAdapterField(FieldsName.NumeroAutenticacao, FieldsDescription.NumeroAutenticacao, 100);

        #endregion
        
        /// <summary>
        /// Subscribing in the constructor means every instance runs ValidField before any add or
        /// update it performs.
        /// </summary>
        public MovGNRE() : 
                base("MovGNRE", false)
        {
            base.OnBeforeAdd += new TableAdapterEventHandler(MovGNRE_OnBeforeAdd);
            base.OnBeforeUpdate += new TableAdapterEventHandler(MovGNRE_OnBeforeUpdate);
            // Tipo defaults to the eGnre enum code as a string. ValidField compares against the
            // string form of that same code, so a record left at the default skips the number
            // requirement.
            Tipo = eGNREType.eGnre.To<int>().To<string>();
        }
        
        /// <summary>
        /// Any exception from ValidField is raised inside the before-update event, ahead of the
        /// update.
        /// </summary>
        private void MovGNRE_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }
		
        /// <summary>
        /// Any exception from ValidField is raised inside the before-add event, ahead of the
        /// insert.
        /// </summary>
        private void MovGNRE_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField();
        }
        
        public int ID
        {
            get
            {
                return this.m_ID.GetInt32();
            }
            set
            {
                this.m_ID.Value = ((int)(value));
            }
        }
        
        public int Entidade
        {
            get
            {
                return this.m_Entidade.GetInt32();
            }
            set
            {
                this.m_Entidade.Value = ((int)(value));
            }
        }
        
        public int PeriodoApuracao
        {
            get
            {
                return this.m_PeriodoApuracao.GetInt32();
            }
            set
            {
                this.m_PeriodoApuracao.Value = ((int)(value));
            }
        }
        
        public string UFSubstituto
        {
            get
            {
                return this.m_UFSubstituto.GetString();
            }
            set
            {
                this.m_UFSubstituto.Value = value;
            }
        }
        
        public string IESubstituto
        {
            get
            {
                return this.m_IESubstituto.GetString();
            }
            set
            {
                this.m_IESubstituto.Value = value;
            }
        }
        
        public string UFFavorecida
        {
            get
            {
                return this.m_UFFavorecida.GetString();
            }
            set
            {
                this.m_UFFavorecida.Value = value;
            }
        }
        
        public string Banco
        {
            get
            {
                return this.m_Banco.GetString();
            }
            set
            {
                this.m_Banco.Value = value;
            }
        }

        public string Agencia
        {
            get
            {
                return this.m_Agencia.GetString();
            }
            set
            {
                this.m_Agencia.Value = value;
            }
        }
        
        public DateTime DataGNRE
        {
            get
            {
                return this.m_DataGNRE.GetDateTime();
            }
            set
            {
                this.m_DataGNRE.Value = value;
            }
        }
        
        public string NumeroGNRE
        {
            get
            {
                return this.m_NumeroGNRE.GetString();
            }
            set
            {
                this.m_NumeroGNRE.Value = value;
            }
        }
        
        public decimal Valor
        {
            get
            {
                return this.m_Valor.GetDecimal();
            }
            set
            {
                this.m_Valor.Value = value;
            }
        }

        public DateTime Vencimento
        {
            get
            {
                return this.m_Vencimento.GetDateTime();
            }
            set
            {
                this.m_Vencimento.Value = value;
            }
        }

        public DateTime MesAno
        {
            get
            {
                return this.m_MesAno.GetDateTime();
            }
            set
            {
                this.m_MesAno.Value = value;
            }
        }
        
        public string Convenio
        {
            get
            {
                return this.m_Convenio.GetString();
            }
            set
            {
                this.m_Convenio.Value = value;
            }
        }
        
        public string Tipo
        {
            get
            {
                return this.m_Tipo.GetString();
            }
            set
            {
                this.m_Tipo.Value = value;
            }
        }
        
        public int ObjType
        {
            get
            {
                return this.m_ObjType.GetInt32();
            }
            set
            {
                this.m_ObjType.Value = ((int)(value));
            }
        }
        
        public int DocEntry
        {
            get
            {
                return this.m_DocEntry.GetInt32();
            }
            set
            {
                this.m_DocEntry.Value = ((int)(value));
            }
        }
        
        public string NumeroAutenticacao
        {
            get
            {
                return this.m_NumeroAutenticacao.GetString();
            }
            set
            {
                this.m_NumeroAutenticacao.Value = value;
            }
        }
        
        /// <summary>
        /// The checks run in order and stop at the first failure. The period is loaded by
        /// PeriodoApuracao first, then DataGNRE must fall inside it, then Entidade and
        /// PeriodoApuracao must be non-zero, and finally a number rule applies.
        /// </summary>
        private void ValidField()
        {
            var objPeriodoApuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(this.PeriodoApuracao);

            // Only the date part of DataGNRE is compared. Both limits are inclusive, because only
            // strictly earlier or later dates throw. For example, if DataFinal is midnight on the
            // period's last day, a DataGNRE at 15:00 that same day still passes.
            if (this.DataGNRE.Date < objPeriodoApuracao.DataInicial)
            {
                throw new Exception("A Data é menor que a data inicial do período da apuração ");
            }
            if (this.DataGNRE.Date > objPeriodoApuracao.DataFinal)
            {
                throw new Exception("A Data é maior que a data final do período da apuração ");
            
            }
            // Zero is the int default, so it is treated as "not filled in".
            if (this.Entidade == 0)
            {
                throw new Exception("O campo [Entidade] não pode ficar em branco");
            }
            if (this.PeriodoApuracao == 0)
            {
                throw new Exception("O campo [Periodo de Apuração] não pode ficar em branco");
            }          
            // This throws only when NumeroGNRE and NumeroAutenticacao are both empty and Tipo is
            // not the eGnre code. A record of the default eGnre type may therefore have neither
            // number.
            if (string.IsNullOrEmpty(this.NumeroGNRE) && string.IsNullOrEmpty(this.NumeroAutenticacao) && this.Tipo != eGNREType.eGnre.To<int>().ToString())
            {
                throw new Exception("Se não for informado valor no campo Numero, obrigatoriamente, o campo Numero Autenticação deve ser informado.");
            }
        }
        
        /// <summary>
        /// Returns this entity's records as a list of new MovGNRE instances built from the query's
        /// rows. The entity filter is always applied. The issue-date range is added when either
        /// bound is given, with the missing one passed as null. The due-date range is added only
        /// when both bounds are given.
        /// </summary>
        public List<MovGNRE> GetByEntity(int pEntity, DateTime? pDateStart, DateTime? pDateEnd,DateTime? pDueDateStart, DateTime? pDueDateEnd)
        {
            TableQuery query = new TableQuery(this);

            query.Where.Add(new QueryParam(this.m_Entidade, pEntity));

            // With only pDateStart set, QueryParam receives (start, null). Its handling of the
            // open end is left to QueryParam.
            if (pDateStart.HasValue || pDateEnd.HasValue)
                query.Where.Add(new QueryParam(this.m_DataGNRE, pDateStart, pDateEnd));

            // Unlike the issue-date filter, one due-date bound alone is ignored.
            if (pDueDateStart.HasValue && pDueDateEnd.HasValue)
                query.Where.Add(new QueryParam(this.m_Vencimento, pDueDateStart, pDueDateEnd));
            
            return base.FillCollection<MovGNRE>(base.GetData(query).Rows);
        }

        /// <summary>
        /// Sets ID and then loads this instance through the base GetByKey, returning its result. ID
        /// keeps the requested value even when false is returned.
        /// </summary>
        public bool GetByKey(int pID)
        {
            this.ID = pID;
            return this.GetByKey();
        }
    }
}
