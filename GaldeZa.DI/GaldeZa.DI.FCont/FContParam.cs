/*
 * Holds one set of FCont parameters: entity, base year and month, special situation, period start,
 * apuração form, taxation form, four per-quarter LucroArbitrado flags, four per-quarter
 * ApuracaoTrimestre ids, an I200 flag and a reference plan origin. Each property reads or writes
 * one TableAdapterField declared below. Each field takes its column name and label from the same
 * key in FieldsName and FieldsDescription. Three ids also have enum views that cast the stored
 * int, tying them to FContSituacaoEspecial, FContInicioPeriodo and FContFormaTributacao. A new
 * instance starts at the current year and month.
 */
using System;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.FCont
{
    public class FContParam : TableAdapter
    {
        /// <summary>
        /// The table name is passed to the base constructor together with false.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "FContParam";
        }

        /// <summary>
        /// Column names. Each one is used by exactly one field below, so renaming one here renames
        /// that column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Ano = "Ano";
            public static readonly string Mes = "Mes";
            public static readonly string SituacaoEspecialId = "SituacaoEspecialId";
            public static readonly string InicioPeriodoId = "InicioPeriodoId";
            public static readonly string FormaApuracaoId = "FormaApuracaoId";
            public static readonly string FormaTributacaoId = "FormaTributacaoId";
            public static readonly string LucroArbitrado1 = "LucroArbitrado1";
            public static readonly string LucroArbitrado2 = "LucroArbitrado2";
            public static readonly string LucroArbitrado3 = "LucroArbitrado3";
            public static readonly string LucroArbitrado4 = "LucroArbitrado4";
            public static readonly string ApuracaoTrimestre1 = "ApuracaoTrimestre1";
            public static readonly string ApuracaoTrimestre2 = "ApuracaoTrimestre2";
            public static readonly string ApuracaoTrimestre3 = "ApuracaoTrimestre3";
            public static readonly string ApuracaoTrimestre4 = "ApuracaoTrimestre4";
            public static readonly string BlocoI200 = "BlocoI200";
            public static readonly string PlanoReferencialOrigem = "PlanoReferencialOrigem";
        }

        /// <summary>
        /// Display labels, looked up by the same keys as FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Ano = "Ano Base";
            public static readonly string Mes = "Mês Base";
            public static readonly string SituacaoEspecialId = "Situação Especial";
            public static readonly string InicioPeriodoId = "Ínicio de Período";
            public static readonly string FormaApuracaoId = "Forma de Apuração";
            public static readonly string FormaTributacaoId = "Forma de Tributação";
            public static readonly string LucroArbitrado1 = "Forma de Tributação Trimeste 1";
            public static readonly string LucroArbitrado2 = "Forma de Tributação Trimeste 2";
            public static readonly string LucroArbitrado3 = "Forma de Tributação Trimeste 3";
            public static readonly string LucroArbitrado4 = "Forma de Tributação Trimeste 4";
            public static readonly string ApuracaoTrimestre1 = "Trimestre de Lucro Arbitrado 1";
            public static readonly string ApuracaoTrimestre2 = "Trimestre de Lucro Arbitrado 2";
            public static readonly string ApuracaoTrimestre3 = "Trimestre de Lucro Arbitrado 3";
            public static readonly string ApuracaoTrimestre4 = "Trimestre de Lucro Arbitrado 4";
            public static readonly string BlocoI200 = "Criar Bloco I200";
            public static readonly string PlanoReferencialOrigem = "Plano Referencial Origem";
        }

        /// <summary>
        /// Id is the only field here built with the longer argument form (width 11, null, true,
        /// true). The others give only a type or a length.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, null, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Ano and Mes are stored as Int16 but exposed as int. Values above 32767 do not fit the
        /// column type.
        /// </summary>
        private TableAdapterField m_Ano = new TableAdapterField(FieldsName.Ano, FieldsDescription.Ano, DbType.Int16);
        private TableAdapterField m_Mes = new TableAdapterField(FieldsName.Mes, FieldsDescription.Mes, DbType.Int16);
        private TableAdapterField m_SituacaoEspecialId = new TableAdapterField(FieldsName.SituacaoEspecialId, FieldsDescription.SituacaoEspecialId, DbType.Int32);
        private TableAdapterField m_InicioPeriodoId = new TableAdapterField(FieldsName.InicioPeriodoId, FieldsDescription.InicioPeriodoId, DbType.Int32);
        /// <summary>
        /// A String of length 1, matching the one-character codes A and T seeded by
        /// FContFormaApuracao. It has no enum view.
        /// </summary>
        private TableAdapterField m_FormaApuracaoId = new TableAdapterField(FieldsName.FormaApuracaoId, FieldsDescription.FormaApuracaoId, 1);
        private TableAdapterField m_FormaTributacaoId = new TableAdapterField(FieldsName.FormaTributacaoId, FieldsDescription.FormaTributacaoId, DbType.Int32);
        /// <summary>
        /// The four LucroArbitrado fields are independent booleans, one per quarter, from 1 to 4.
        /// </summary>
        private TableAdapterField m_LucroArbitrado1 = new TableAdapterField(FieldsName.LucroArbitrado1, FieldsDescription.LucroArbitrado1, DbType.Boolean);
        private TableAdapterField m_LucroArbitrado2 = new TableAdapterField(FieldsName.LucroArbitrado2, FieldsDescription.LucroArbitrado2, DbType.Boolean);
        private TableAdapterField m_LucroArbitrado3 = new TableAdapterField(FieldsName.LucroArbitrado3, FieldsDescription.LucroArbitrado3, DbType.Boolean);
        private TableAdapterField m_LucroArbitrado4 = new TableAdapterField(FieldsName.LucroArbitrado4, FieldsDescription.LucroArbitrado4, DbType.Boolean);
        /// <summary>
        /// The four ApuracaoTrimestre fields are plain Int32 ids, one per quarter. No enum property
        /// casts them here.
        /// </summary>
        private TableAdapterField m_ApuracaoTrimestre1 = new TableAdapterField(FieldsName.ApuracaoTrimestre1, FieldsDescription.ApuracaoTrimestre1, DbType.Int32);
        private TableAdapterField m_ApuracaoTrimestre2 = new TableAdapterField(FieldsName.ApuracaoTrimestre2, FieldsDescription.ApuracaoTrimestre2, DbType.Int32);
        private TableAdapterField m_ApuracaoTrimestre3 = new TableAdapterField(FieldsName.ApuracaoTrimestre3, FieldsDescription.ApuracaoTrimestre3, DbType.Int32);
        private TableAdapterField m_ApuracaoTrimestre4 = new TableAdapterField(FieldsName.ApuracaoTrimestre4, FieldsDescription.ApuracaoTrimestre4, DbType.Int32);
        /// <summary>
        /// A boolean read through BlocoI200.
        /// </summary>
        private TableAdapterField m_BlocoI200 = new TableAdapterField(FieldsName.BlocoI200, FieldsDescription.BlocoI200, DbType.Boolean);
        private TableAdapterField m_PlanoReferencialOrigem = new TableAdapterField(FieldsName.PlanoReferencialOrigem, FieldsDescription.PlanoReferencialOrigem, DbType.Int32);

        /// <summary>
        /// Defaults come from the local clock. For example, an instance created in the third month
        /// gets Mes 3 and the current Ano.
        /// </summary>
        public FContParam() : base(Definition.TableName, false)
        {
            this.Ano = DateTime.Now.Year;
            this.Mes = DateTime.Now.Month;          
        }

        /// <summary>
        /// this() runs first and sets the defaults. CopyBy then runs, so whatever it copies
        /// replaces them.
        /// </summary>
        public FContParam(FContParam pFContParam) : this()
        {
            base.CopyBy(pFContParam);
        }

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

        public int EntidadeId
        {
            get
            {
                return m_EntidadeId.GetInt32();
            }
            set
            {
                m_EntidadeId.Value = value;
            }
        }

        /// <summary>
        /// The getter widens the Int16 column value to int, and the setter stores the int it is
        /// given.
        /// </summary>
        public int Ano
        {
            get
            {
                return m_Ano.GetInt16();
            }
            set
            {
                m_Ano.Value = value;
            }
        }

        /// <summary>
        /// Same Int16-backed pattern as Ano. Only the constructor sets a default, from 1 to 12.
        /// </summary>
        public int Mes
        {
            get
            {
                return m_Mes.GetInt16();
            }
            set
            {
                m_Mes.Value = value;
            }
        }

        public int SituacaoEspecialId
        {
            get
            {
                return m_SituacaoEspecialId.GetInt32();
            }
            set
            {
                m_SituacaoEspecialId.Value = value;
            }
        }
        
        /// <summary>
        /// A plain cast, so an id with no named FContSituacaoEspecialEnum member still returns, as
        /// an unnamed enum value. The setter converts back through To&lt;int&gt;.
        /// </summary>
        public FContSituacaoEspecialEnum SituacaoEspecialEnum
        {
            get
            {
                return (FContSituacaoEspecialEnum)this.SituacaoEspecialId;
            }
            set
            {
                this.SituacaoEspecialId = value.To<int>();
            }
        }

        public int InicioPeriodoId
        {
            get
            {
                return m_InicioPeriodoId.GetInt32();
            }
            set
            {
                m_InicioPeriodoId.Value = value;
            }
        }

        /// <summary>
        /// Same cast-and-convert pattern over InicioPeriodoId. Writing either property changes the
        /// other, since both share m_InicioPeriodoId.
        /// </summary>
        public FContInicioPeriodoEnum InicioPeriodoEnum
        {
            get
            {
                return (FContInicioPeriodoEnum)this.InicioPeriodoId;
            }
            set
            {
                this.InicioPeriodoId = value.To<int>();
            }
        }

        /// <summary>
        /// Returned as a string with no conversion, unlike the other ids.
        /// </summary>
        public string FormaApuracaoId
        {
            get
            {
                return m_FormaApuracaoId.GetString();
            }
            set
            {
                m_FormaApuracaoId.Value = value;
            }
        }

        public int FormaTributacaoId
        {
            get
            {
                return m_FormaTributacaoId.GetInt32();
            }
            set
            {
                m_FormaTributacaoId.Value = value;
            }
        }

        /// <summary>
        /// Shares m_FormaTributacaoId with FormaTributacaoId. The value is cast on read and
        /// converted with To&lt;int&gt; on write.
        /// </summary>
        public FContFormaTributacaoEnum FormaTributacaoEnum
        {
            get
            {
                return (FContFormaTributacaoEnum)this.FormaTributacaoId;
            }
            set
            {
                this.FormaTributacaoId = value.To<int>();
            }
        }

        /// <summary>
        /// Reads and writes the quarter-1 flag. Quarters 2 to 4 follow the same pattern.
        /// </summary>
        public bool LucroArbitrado1
        {
            get
            {
                return m_LucroArbitrado1.GetBool();
            }
            set
            {
                m_LucroArbitrado1.Value = value;
            }
        }

        public bool LucroArbitrado2
        {
            get
            {
                return m_LucroArbitrado2.GetBool();
            }
            set
            {
                m_LucroArbitrado2.Value = value;
            }
        }

        /// <summary>
        /// Reads and writes m_LucroArbitrado3, the quarter-3 flag, under the property name
        /// LucroArbirtado3.
        /// </summary>
        public bool LucroArbirtado3
        {
            get
            {
                return m_LucroArbitrado3.GetBool();
            }
            set
            {
                m_LucroArbitrado3.Value = value;
            }
        }

        public bool LucroArbitrado4
        {
            get
            {
                return m_LucroArbitrado4.GetBool();
            }
            set
            {
                m_LucroArbitrado4.Value = value;
            }
        }

        /// <summary>
        /// Reads and writes the quarter-1 apuração id as a plain int. Quarters 2 to 4 match.
        /// </summary>
        public int ApuracaoTrimestre1
        {
            get
            {
                return m_ApuracaoTrimestre1.GetInt32();
            }
            set
            {
                m_ApuracaoTrimestre1.Value = value;
            }
        }

        public int ApuracaoTrimestre2
        {
            get
            {
                return m_ApuracaoTrimestre2.GetInt32();
            }
            set
            {
                m_ApuracaoTrimestre2.Value = value;
            }
        }

        public int ApuracaoTrimestre3
        {
            get
            {
                return m_ApuracaoTrimestre3.GetInt32();
            }
            set
            {
                m_ApuracaoTrimestre3.Value = value;
            }
        }

        public int ApuracaoTrimestre4
        {
            get
            {
                return m_ApuracaoTrimestre4.GetInt32();
            }
            set
            {
                m_ApuracaoTrimestre4.Value = value;
            }
        }

        /// <summary>
        /// Reads and writes the boolean stored in the BlocoI200 column.
        /// </summary>
        public bool BlocoI200
        {
            get
            {
                return m_BlocoI200.GetBool();
            }
            set
            {
                m_BlocoI200.Value = value;
            }
        }

        /// <summary>
        /// Stored and returned as a plain Int32, with no lookup or enum tied to it here.
        /// </summary>
        public int PlanoReferencialOrigem
        {
            get
            {
                return m_PlanoReferencialOrigem.GetInt32();
            }
            set
            {
                m_PlanoReferencialOrigem.Value = value;
            }
        }
    }   
}
