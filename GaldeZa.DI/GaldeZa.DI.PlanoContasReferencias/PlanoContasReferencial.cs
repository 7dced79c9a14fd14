using Obberel.DI;
using System;
using System.Data;
using System.Text;

namespace GaldeZa.DI.PlanoContasReferencias
{
    public partial class PlanoContasReferencial : TableAdapter
    {
        //CtaCodRef ALFANUMERICO(30); CTAREF - PlanoCtasRef = .CtaCodRef 
        readonly TableAdapterField m_CtaCodRef = new TableAdapterField(FieldsName.CtaCodRef, FieldsDescription.CtaCodRef, DbType.String, 30, null, true); 

        //CtaDescRef ALFANUMERICO(200); CTADESCREF - PlanoCtasRef = .CtaDescRef 
        readonly TableAdapterField m_CtaDescRef = new TableAdapterField(FieldsName.CtaDescRef, FieldsDescription.CtaDescRef, 200);

        //DataValidadeInicio DATA( 8);  - PlanoCtasRef =  
        readonly TableAdapterField m_DataValidadeInicio = new TableAdapterField(FieldsName.DataValidadeInicio, FieldsDescription.DataValidadeInicio, DbType.DateTime);

        //DataValidadeFim DATA( 8); - PlanoCtasRef =  
        readonly TableAdapterField m_DataValidadeFim = new TableAdapterField(FieldsName.DataValidadeFim, FieldsDescription.DataValidadeFim, DbType.DateTime);

        //Tipo ALFANUMERICO( 2); - PlanoCtasRef =  
        readonly TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 2);


        /// <summary>
        /// The table name comes from Definition.TableName, so every instance maps to the same
        /// table.
        /// </summary>
        public PlanoContasReferencial()
           : base(Definition.TableName)
        {
            // Handlers are attached in the constructor, so each instance subscribes exactly once;
            // attaching them again elsewhere would make each event run its handler twice.
            OnAfterCreate += new TableAdapterEventHandler(PlanoContasReferencial_OnAfterCreate);
            OnBeforeRemove += new TableAdapterEventHandler(PlanoContaReferencia_OnBeforeRemove);
        }

        /// <summary>
        /// PLAREF,Código de Conta Plano Referencial
        /// ALFANUMERICO(30); CTAREF - PlanoCtasRef = .CtaCodRef 
        /// </summary>
        public string CtaCodRef
        {
            get
            {
                return m_CtaCodRef.GetString();
            }
            set
            {
                // The value is stored as given; the 30-character size is declared on m_CtaCodRef,
                // not checked in this setter.
                m_CtaCodRef.Value = value;
            }
        }

        /// <summary>
        /// PLADSC,Descrição da Conta Pano Referencial
        /// ALFANUMERICO(200); CTADESCREF - PlanoCtasRef = .CtaDescRef 
        /// </summary>
        public string CtaDescRef
        {
            get
            {
                return m_CtaDescRef.GetString();
            }
            set
            {
                // The value is stored as given; the 200-character size is declared on
                // m_CtaDescRef, not checked in this setter.
                m_CtaDescRef.Value = value;
            }
        }

        /// <summary>
        /// PLANACLIVROINI,Data de Inicio da Validade Livro
        /// DATA( 8);  - PlanoCtasRef =  
        /// </summary>
        public DateTime DataValidadeInicio
        {
            get
            {
                return m_DataValidadeInicio.GetDateTime();
            }
            set
            {
                // The property is a non-nullable DateTime, so null cannot be assigned through it.
                m_DataValidadeInicio.Value = value;
            }
        }

        /// <summary>
        /// PLANACLIVROFIM,Data de Fim de Validade do Livro
        /// DATA( 8); - PlanoCtasRef =  
        /// </summary>
        public DateTime DataValidadeFim
        {
            get
            {
                return m_DataValidadeFim.GetDateTime();
            }
            set
            {
                m_DataValidadeFim.Value = value;
            }
        }

        /// <summary>
        /// PLAECFTIPO,Tipo de Conta Referencial Para E.Contábil
        /// ALFANUMERICO( 2); - PlanoCtasRef =  
        /// </summary>
        public string Tipo
        {
            get
            {
                return m_Tipo.GetString();
            }
            set
            {
                // The value is stored as given; the 2-character size is declared on m_Tipo, not
                // checked in this setter.
                m_Tipo.Value = value;
            }
        }

        void PlanoContaReferencia_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
        }

    }
}
