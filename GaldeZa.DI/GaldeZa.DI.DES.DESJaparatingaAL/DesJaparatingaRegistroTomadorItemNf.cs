/*
 * Maps one row of the DesJaparatingaRegistroTomadorItemNf table, an item line with quantity, unit,
 * description and unit value, to typed properties. It follows the same pattern as the other
 * adapter: each private TableAdapterField takes its column name from FieldsName and its label from
 * FieldsDescription. Each property reads its field with GetInt32, GetString or GetDecimal and
 * writes to it through Value. The parameterless constructor binds the base to
 * Definition.TableName, while the other copies an existing instance of this same class through
 * CopyBy.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DES.DESJaparatingaAL
{
    public class DesJaparatingaRegistroTomadorItemNf : TableAdapter
    {

        public DesJaparatingaRegistroTomadorItemNf()
            : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Copies state from RegistroNF through the base CopyBy. It does not pass
        /// Definition.TableName; the field initializers have already created the fields before this
        /// body runs.
        /// </summary>
        public DesJaparatingaRegistroTomadorItemNf(DesJaparatingaRegistroTomadorItemNf	RegistroNF)
        {
            base.CopyBy(RegistroNF);
        }

        
        

        /// <summary>
        /// Id is the only field here built with the long argument list (Int32, 11, 0, two true
        /// flags, null).
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true, null);
        private readonly TableAdapterField _NotaId = new TableAdapterField(FieldsName.NotaId, FieldsDescription.NotaId, DbType.Int32);
		private readonly TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);
        private readonly TableAdapterField _ReferenciaNF = new TableAdapterField(FieldsName.ReferenciaNF, FieldsDescription.ReferenciaNF, DbType.Int32);
        /// <summary>
        /// Quantidade is declared with 18 and 2 after DbType.Decimal, while ValorUnitarioTipo uses
        /// 18 and 4. The two decimals differ only in that second number.
        /// </summary>
        private readonly TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 255);
		private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 255);
		private readonly TableAdapterField _ValorUnitarioTipo = new TableAdapterField(FieldsName.ValorUnitarioTipo, FieldsDescription.ValorUnitarioTipo, DbType.Decimal, 18, 4 );
		/// <summary>
		/// CardCodeTomador is text with size 255, not an integer like NotaId or DocEntry.
		/// </summary>
		private readonly TableAdapterField _CardCodeTomador = new TableAdapterField(FieldsName.CardCodeTomador, FieldsDescription.CardCodeTomador, 255);
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// ObjType is an integer labelled Tipo Documento, stored alongside DocEntry.
        /// </summary>
        private readonly TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
    
        public int Id
		{
			get { return _Id.GetInt32(); }
			set { _Id.Value = value; }
		}
		
		/// <summary>
		/// Unlike in the cadastro adapter, NotaId here maps to a column that is actually named
		/// NotaId.
		/// </summary>
		public int NotaId
		{
			get { return _NotaId.GetInt32(); }
			set { _NotaId.Value = value; }
		}
		
		public string TipoRegistro
		{
			get { return _TipoRegistro.GetString(); }
			set { _TipoRegistro.Value = value; }
		}
		
		public int ReferenciaNF
		{
			get { return _ReferenciaNF.GetInt32(); }
			set { _ReferenciaNF.Value = value; }
		}

		/// <summary>
		/// Quantidade and ValorUnitarioTipo are the only decimal properties. Nothing in this class
		/// multiplies them or derives a total.
		/// </summary>
		public decimal Quantidade
		{
			get { return _Quantidade.GetDecimal(); }
			set { _Quantidade.Value = value; }
		}

		public string Unidade
		{
			get { return _Unidade.GetString(); }
			set { _Unidade.Value = value; }
		}
		
		public string Descricao
		{
			get { return _Descricao.GetString(); }
			set { _Descricao.Value = value; }
		}

		public decimal ValorUnitarioTipo
		{
			get { return _ValorUnitarioTipo.GetDecimal(); }
			set { _ValorUnitarioTipo.Value = value; }
		}
		
		public string CardCodeTomador
		{
			get { return _CardCodeTomador.GetString(); }
			set { _CardCodeTomador.Value = value; }
		}


		public int DocEntry
		{
			get { return _DocEntry.GetInt32(); }
			set { _DocEntry.Value = value; }
		}
		
		public int ObjType
		{
			get { return _ObjType.GetInt32(); }
			set { _ObjType.Value = value; }
		}


		public struct Definition
        {
            public static readonly string TableName = "DesJaparatingaRegistroTomadorItemNf";
        }

        /// <summary>
        /// Every column name here matches its property name exactly. Changing a member's string
        /// value renames the column, while renaming only the member leaves the column unchanged.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string NotaId = "NotaId";
			public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string ReferenciaNF = "ReferenciaNF";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
			public static readonly string Descricao = "Descricao";
			public static readonly string ValorUnitarioTipo = "ValorUnitarioTipo";
			public static readonly string CardCodeTomador = "CardCodeTomador";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// These are labels only. DocEntry is shown as Nº Documento and ObjType as Tipo Documento.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string NotaId = "Id da Nota";
			public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string ReferenciaNF = "Referencia NF";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Unidade = "Unidade";
			public static readonly string Descricao = "Descricao";
			public static readonly string ValorUnitarioTipo = "Valor Unitario Tipo";
			public static readonly string CardCodeTomador = "Card Code Tomador";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
        }

    }
}
