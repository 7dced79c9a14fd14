/*
 * Represents one DECRED apuração row as a TableAdapter record. Each column lives in a private
 * TableAdapterField, and each public property reads it through a typed getter and writes the raw
 * value back into the field's Value. The field objects are built from the FieldsName and
 * FieldsDescription strings, and the base constructor receives its table name from Definition. The
 * RegistrosR02 to R07 lists sit beside the columns but have no field entries, so they are not
 * declared as columns here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DECRED.Dominio
{
    public class DecredApuracao : TableAdapter
    {
		#region Construtores

        /// <summary>
        /// The false passed with the table name is a TableAdapter option. The column fields below
        /// are created by field initialisers, which run before this constructor body.
        /// </summary>
        public DecredApuracao() : base(Definition.TableName, false)
        {
		    
        }
		
        /// <summary>
        /// Fills this instance from another apuração through CopyBy, after the field initialisers
        /// have already created fresh TableAdapterField objects.
        /// </summary>
        public DecredApuracao(DecredApuracao apuracao)
        {
            CopyBy(apuracao);
        }

		#endregion
		
		#region Variaveis
		
		/// <summary>
		/// Id is the only field built with the extra numeric and boolean arguments; no other field
		/// here receives them.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
		private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
		private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
		private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
		/// <summary>
		/// Text columns pass a number where the other fields pass a DbType: 30 here, and 10, 3 and
		/// 60 for the later text columns.
		/// </summary>
		private TableAdapterField _CNPJDeclarante = new TableAdapterField(FieldsName.CNPJDeclarante, FieldsDescription.CNPJDeclarante, 30);
		private TableAdapterField _SemestreAnoCalendario = new TableAdapterField(FieldsName.SemestreAnoCalendario, FieldsDescription.SemestreAnoCalendario, 10);
		private TableAdapterField _TipoDeclaracao = new TableAdapterField(FieldsName.TipoDeclaracao, FieldsDescription.TipoDeclaracao, DbType.Int32);
		private TableAdapterField _TipoDeclarante = new TableAdapterField(FieldsName.TipoDeclarante, FieldsDescription.TipoDeclarante, DbType.Int32);
		private TableAdapterField _UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 3);
		private TableAdapterField _NomeDeclarante = new TableAdapterField(FieldsName.NomeDeclarante, FieldsDescription.NomeDeclarante, 60);
        private TableAdapterField _DECREDCustomizado = new TableAdapterField(FieldsName.DECREDCustomizado, FieldsDescription.DECREDCustomizado, DbType.Boolean);
        #endregion

        #region Propriedades Auxiliares

        /// <summary>
        /// The auxiliary lists start empty, so reading one on a new instance gives an empty list
        /// rather than null, though a caller can still assign null through the setter. They have no
        /// TableAdapterField, so they take no part in the column fields above.
        /// </summary>
        public List<DecredRegistroR02> RegistrosR02 { get; set; } = new List<DecredRegistroR02>();
        public List<DecredRegistroR03> RegistrosR03 { get; set; } = new List<DecredRegistroR03>();
        public List<DecredRegistroR04> RegistrosR04 { get; set; } = new List<DecredRegistroR04>();
        public List<DecredRegistroR05> RegistrosR05 { get; set; } = new List<DecredRegistroR05>();
        public List<DecredRegistroR06> RegistrosR06 { get; set; } = new List<DecredRegistroR06>();
        public List<DecredRegistroR07> RegistrosR07 { get; set; } = new List<DecredRegistroR07>();

        #endregion

		#region Propriedades
		
		/// <summary>
		/// Each property converts on read through its field's typed getter and stores the raw value
		/// on write. The same pattern holds for every column property below.
		/// </summary>
		public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
		
		public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
		
		public DateTime DataInicial { get { return _DataInicial.GetDateTime(); } set { _DataInicial.Value = value; } }
		
		public DateTime DataFinal { get { return _DataFinal.GetDateTime(); } set { _DataFinal.Value = value; } }
		
		public string CNPJDeclarante { get { return _CNPJDeclarante.GetString(); } set { _CNPJDeclarante.Value = value; } }
		
		public string SemestreAnoCalendario { get { return _SemestreAnoCalendario.GetString(); } set { _SemestreAnoCalendario.Value = value; } }
		
		public int TipoDeclaracao { get { return _TipoDeclaracao.GetInt32(); } set { _TipoDeclaracao.Value = value; } }
		
		public int TipoDeclarante { get { return _TipoDeclarante.GetInt32(); } set { _TipoDeclarante.Value = value; } }
		
		public string UF { get { return _UF.GetString(); } set { _UF.Value = value; } }
		
		public string NomeDeclarante { get { return _NomeDeclarante.GetString(); } set { _NomeDeclarante.Value = value; } }

		public bool DECREDCustomizado { get { return _DECREDCustomizado.GetBoolean(); } set { _DECREDCustomizado.Value = value; } }

        #endregion
		
		#region Definicao da tabela
		
        public struct Definition
        {
           /// <summary>
           /// Table name handed to the base constructor.
           /// </summary>
           public static readonly string TableName = "DecredApuracao";
        }
		
        public struct FieldsName
        {
            /// <summary>
            /// These are the column names passed as the first argument of each TableAdapterField.
            /// DecredConstantes also uses the TipoDeclaracao and TipoDeclarante entries as keys for
            /// value formatting.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string CNPJDeclarante = "CNPJDeclarante";
            public static readonly string SemestreAnoCalendario = "SemestreAnoCalendario";
            public static readonly string TipoDeclaracao = "TipoDeclaracao";
            public static readonly string TipoDeclarante = "TipoDeclarante";
            public static readonly string UF = "UF";
            public static readonly string NomeDeclarante = "NomeDeclarante";
            public static readonly string DECREDCustomizado = "DECREDCustomizado";
        }
		
		public struct FieldsDescription
        {
            /// <summary>
            /// Human-readable labels passed as each field's description. The CNPJDeclarante entry
            /// repeats the column name.
            /// </summary>
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string CNPJDeclarante = "CNPJDeclarante";
            public static readonly string SemestreAnoCalendario = "Semestre Ano Calendario";
            public static readonly string TipoDeclaracao = "Tipo Declaração";
            public static readonly string TipoDeclarante = "Tipo Declarante";
            public static readonly string UF = "UF";
            public static readonly string NomeDeclarante = "Nome Declarante";
            public static readonly string DECREDCustomizado = "DECRED Customizado";
        }
        
        #endregion
    }
}
