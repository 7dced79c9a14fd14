/*
 * Maps one row of table BlocoGPlanoContas, a chart-of-accounts entry taken from a 0500 record,
 * onto the TableAdapter persistence base. Each column is a private TableAdapterField built from
 * its FieldsName and FieldsDescription entries. Every public property reads through the field's
 * typed getter and writes to its Value, so the base class sees each change. The importer creates
 * one of these for each line, adds it to the period's PlanoContas list and persists it through
 * that list.
 */
using System;
using System.Text;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    public class BlocoGPlanoContas : TableAdapter
    {
        /// <summary>
        /// m_Id is the only field built with the two extra boolean arguments; m_BlocoGPeriodoId
        /// ties the row to its period.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_BlocoGPeriodoId = new TableAdapterField(FieldsName.BlocoGPeriodoId, FieldsDescription.BlocoGPeriodoId, DbType.Int32);
        private TableAdapterField m_DataInclusao = new TableAdapterField(FieldsName.DataInclusao, FieldsDescription.DataInclusao, DbType.DateTime);
        /// <summary>
        /// The text columns pass a number in the place where the other fields pass a DbType.
        /// </summary>
        private TableAdapterField m_CodigoNatureza = new TableAdapterField(FieldsName.CodigoNatureza, FieldsDescription.CodigoNatureza, 2);
        private TableAdapterField m_IndicadorTipoConta = new TableAdapterField(FieldsName.IndicadorTipoConta, FieldsDescription.IndicadorTipoConta, 1);
        private TableAdapterField m_NivelConta = new TableAdapterField(FieldsName.NivelConta, FieldsDescription.NivelConta, DbType.Int32);
        private TableAdapterField m_CodigoConta = new TableAdapterField(FieldsName.CodigoConta, FieldsDescription.CodigoConta, 60);
        private TableAdapterField m_NomeConta = new TableAdapterField(FieldsName.NomeConta, FieldsDescription.NomeConta, 60);
        

        /// <summary>
        /// Column names used when the fields are built, matched one to one with FieldsDescription.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoGPeriodoId = "BlocoGPeriodoId";
            public static readonly string DataInclusao = "DataInclusao";
            public static readonly string CodigoNatureza = "CodigoNatureza";
            public static readonly string IndicadorTipoConta = "IndicadorTipoConta";
            public static readonly string NivelConta = "NivelConta";
            public static readonly string CodigoConta = "CodigoConta";
            public static readonly string NomeConta = "NomeConta";
        }

        /// <summary>
        /// Display texts, identical to the column names except for Id.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoGPeriodoId = "BlocoGPeriodoId";
            public static readonly string DataInclusao = "DataInclusao";
            public static readonly string CodigoNatureza = "CodigoNatureza";
            public static readonly string IndicadorTipoConta = "IndicadorTipoConta";
            public static readonly string NivelConta = "NivelConta";
            public static readonly string CodigoConta = "CodigoConta";
            public static readonly string NomeConta = "NomeConta";
        }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BlocoGPlanoContas";
        }

        public BlocoGPlanoContas()
          : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Copy constructor: it builds an empty instance and then lets the base class CopyBy take
        /// the values of the given one.
        /// </summary>
        public BlocoGPlanoContas(BlocoGPlanoContas pBlocoGPlanoContas)
          : this()
        {
            base.CopyBy(pBlocoGPlanoContas);
        }

        #region Propriedades
        /// <summary>
        /// Getters convert the stored value with the field's typed getter; setters store the value
        /// as given.
        /// </summary>
        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }
        
        public int BlocoGPeriodoId
        {
            get { return this.m_BlocoGPeriodoId.GetInt32(); }
            set { this.m_BlocoGPeriodoId.Value = value; }
        }
        
        public DateTime DataInclusao
        {
            get { return this.m_DataInclusao.GetDateTime(); }
            set { this.m_DataInclusao.Value = value; }
        }
        
        public string CodigoNatureza
        {
            get { return this.m_CodigoNatureza.GetString(); }
            set { this.m_CodigoNatureza.Value = value; }
        }
        
        public string IndicadorTipoConta
        {
            get { return this.m_IndicadorTipoConta.GetString(); }
            set { this.m_IndicadorTipoConta.Value = value; }
        }
        
        public int NivelConta
        {
            get { return this.m_NivelConta.GetInt32(); }
            set { this.m_NivelConta.Value = value; }
        }
        
        public string CodigoConta
        {
            get { return this.m_CodigoConta.GetString(); }
            set { this.m_CodigoConta.Value = value; }
        }
        
        public string NomeConta
        {
            get { return this.m_NomeConta.GetString(); }
            set { this.m_NomeConta.Value = value; }
        }
        
        #endregion
    }
}
