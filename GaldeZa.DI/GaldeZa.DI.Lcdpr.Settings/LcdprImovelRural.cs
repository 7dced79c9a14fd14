/*
 * Maps one row of the LcdprImovelRural table to typed properties and keeps a list of
 * LcdprTerceiros rows, linked through their LcdprImovelId, in step with it. Each column is a
 * TableAdapterField built from a FieldsName constant and a FieldsDescription label, and the
 * properties only read and write those fields. Lifecycle handlers load the linked rows after a
 * select and stamp them with ID and save them after an add or update. On remove they reload the
 * linked rows first, then mark them Deleted and save them. Unlike the bank-entity adapter, no
 * nested lists are loaded and no database name is set on the children.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
	/// <summary>
	/// Clase que representa la tabla LcdprImovelRural
	/// </summary>
	public class LcdprImovelRural : TableAdapter
	{
		public LcdprImovelRural() : base(Definition.TableName, false)
        {
            OnAfterAdd += LcdprImovel_OnAfterAdd;
            OnAfterSelect += LcdprImovel_OnAfterSelect;
            OnAfterUpdate += LcdprImovel_OnAfterUpdate;
            OnBeforeRemove += LcdprImovel_OnBeforeRemove;
            OnAfterRemove += LcdprImovel_OnAfterRemove;
            // Starts as an empty list of LcdprTerceiros, despite the property name, so the add and
            // update handlers can run before any select.
            lcdprImovelRural = new List<LcdprTerceiros>();
        }

		#region Estructura de la tabla

		public struct Definition
		{
			public static readonly string TableName = "LcdprImovelRural";
		}

		/// <summary>
		/// Column names as stored. Several differ from their property names, so a filter built from
		/// a property name would not match the column.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string ID = "ID";
			public static readonly string Pais = "Pais";
			public static readonly string Moeda = "Moeda";
			public static readonly string Cafir = "Cafir";
			public static readonly string Caepf = "Caepf";
			/// <summary>
			/// The column is IE while the property is Ie.
			/// </summary>
			public static readonly string Ie = "IE";
			public static readonly string NomeImovel = "NomeImovel";
			public static readonly string TipoEndereco = "TipoEndereco";
			/// <summary>
			/// Property Endereco maps to the column EnderecoImovel.
			/// </summary>
			public static readonly string Endereco = "EnderecoImovel";
			public static readonly string Numero = "Numero";
			public static readonly string Complemento = "Complemento";
			public static readonly string Bairro = "Bairro";
			public static readonly string Uf = "UF";
			/// <summary>
			/// Property CodMunicipio maps to the column CodigoMunicipio and is held as a string,
			/// not a number.
			/// </summary>
			public static readonly string CodMunicipio = "CodigoMunicipio";
			public static readonly string Cep = "Cep";
			/// <summary>
			/// Property TipoExploracaoImovel maps to the column TipoExploracao.
			/// </summary>
			public static readonly string TipoExploracaoImovel = "TipoExploracao";
			public static readonly string ParticipacaoPercentual = "ParticipacaoPercentual";
			public static readonly string Status = "Status";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string RazaoSocial = "RazaoSocial";
		}

        /// <summary>
        /// Labels passed as the second constructor argument of each field; ID here carries a
        /// descriptive label rather than repeating the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código do Imóvel no LCDPR";
            public static readonly string Pais = "País Brasil";
            public static readonly string Moeda = "Moeda";
            public static readonly string Cafir = "Cafir";
            public static readonly string Caepf = "Caepf";
            public static readonly string Ie = "Inscrição Estadual";
            public static readonly string NomeImovel = "Nome do Imóvel";
            public static readonly string TipoEndereco = "Tipo do Endereço Imóvel";
            public static readonly string Endereco = "Endereço do Imóvel";
            public static readonly string Numero = "Número";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro/Distrito";
            public static readonly string Uf = "Unidade Federativa";
            public static readonly string CodMunicipio = "Código do Município";
            public static readonly string Cep = "Cep";
            public static readonly string TipoExploracaoImovel = "Tipo de Exploração do Imóvel";
            public static readonly string ParticipacaoPercentual = "% Exploração do Imóvel";
            public static readonly string Status = "Status";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string RazaoSocial = "Razão Social";
        }

        /// <summary>
        /// Only the key field is built with the long overload taking Int32, 11, 0 and two true
        /// flags; the other Int32 fields pass just the DbType.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// String columns use the overload that takes a number after the label; Pais passes 2,
		/// Moeda passes 3 and Uf passes 2.
		/// </summary>
		private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, 2);
		private TableAdapterField m_Moeda = new TableAdapterField(FieldsName.Moeda, FieldsDescription.Moeda, 3);
		private TableAdapterField m_Cafir = new TableAdapterField(FieldsName.Cafir, FieldsDescription.Cafir, 20);
		private TableAdapterField m_Caepf = new TableAdapterField(FieldsName.Caepf, FieldsDescription.Caepf, 20);
		private TableAdapterField m_Ie = new TableAdapterField(FieldsName.Ie, FieldsDescription.Ie, 20);
		private TableAdapterField m_NomeImovel = new TableAdapterField(FieldsName.NomeImovel, FieldsDescription.NomeImovel, 50);
		private TableAdapterField m_TipoEndereco = new TableAdapterField(FieldsName.TipoEndereco, FieldsDescription.TipoEndereco, System.Data.DbType.Int32);
		private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 150);
		private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 6);
		private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 50);
		private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 50);
		private TableAdapterField m_Uf = new TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 2);
		private TableAdapterField m_CodMunicipio = new TableAdapterField(FieldsName.CodMunicipio, FieldsDescription.CodMunicipio, 15);
		private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 10);
		private TableAdapterField m_TipoExploracaoImovel = new TableAdapterField(FieldsName.TipoExploracaoImovel, FieldsDescription.TipoExploracaoImovel, System.Data.DbType.Int32);
		/// <summary>
		/// The only decimal column here, declared with 19 and 2 after the DbType and read back
		/// through GetDecimal.
		/// </summary>
		private TableAdapterField m_ParticipacaoPercentual = new TableAdapterField(FieldsName.ParticipacaoPercentual, FieldsDescription.ParticipacaoPercentual, System.Data.DbType.Decimal, 19, 2);
		private TableAdapterField m_Status = new TableAdapterField(FieldsName.Status, FieldsDescription.Status, System.Data.DbType.Int32);
		private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
		private TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 100);

        #endregion

        public int ID
		{
			get { return m_ID.GetInt32(); }
			set { m_ID.Value = value; }
		}

		public string Pais
		{
			get { return m_Pais.GetString(); }
			set { m_Pais.Value = value; }
		}

		public string Moeda
		{
			get { return m_Moeda.GetString(); }
			set { m_Moeda.Value = value; }
		}

		public string Cafir
		{
			get { return m_Cafir.GetString(); }
			set { m_Cafir.Value = value; }
		}

		public string Caepf
		{
			get { return m_Caepf.GetString(); }
			set { m_Caepf.Value = value; }
		}

		public string Ie
		{
			get { return m_Ie.GetString(); }
			set { m_Ie.Value = value; }
		}

		public string NomeImovel
		{
			get { return m_NomeImovel.GetString(); }
			set { m_NomeImovel.Value = value; }
		}

		public int TipoEndereco
		{
			get { return m_TipoEndereco.GetInt32(); }
			set { m_TipoEndereco.Value = value; }
		}

		public string Endereco
		{
			get { return m_Endereco.GetString(); }
			set { m_Endereco.Value = value; }
		}

		public string Numero
		{
			get { return m_Numero.GetString(); }
			set { m_Numero.Value = value; }
		}

		public string Complemento
		{
			get { return m_Complemento.GetString(); }
			set { m_Complemento.Value = value; }
		}

		public string Bairro
		{
			get { return m_Bairro.GetString(); }
			set { m_Bairro.Value = value; }
		}

		public string Uf
		{
			get { return m_Uf.GetString(); }
			set { m_Uf.Value = value; }
		}

		public string CodMunicipio
		{
			get { return m_CodMunicipio.GetString(); }
			set { m_CodMunicipio.Value = value; }
		}

		public string Cep
		{
			get { return m_Cep.GetString(); }
			set { m_Cep.Value = value; }
		}

		/// <summary>
		/// No range check is done here, so any decimal, including a negative one or one above 100,
		/// is passed to the field.
		/// </summary>
		public decimal ParticipacaoPercentual
		{
			get { return m_ParticipacaoPercentual.GetDecimal(); }
			set { m_ParticipacaoPercentual.Value = value; }
		}

        public int TipoExploracaoImovel
        {
            get { return m_TipoExploracaoImovel.GetInt32(); }
            set { m_TipoExploracaoImovel.Value = value; }
        }


        public int Status
		{
			get { return m_Status.GetInt32(); }
			set { m_Status.Value = value; }
		}

		public int EntidadeId
		{
			get { return m_EntidadeId.GetInt32(); }
			set { m_EntidadeId.Value = value; }
		}

		public string RazaoSocial
		{
			get { return m_RazaoSocial.GetString(); }
			set { m_RazaoSocial.Value = value; }
		}

        #region Campo y metodos de vistas relacionadas

        /// <summary>
        /// Linked LcdprTerceiros rows. The select and before-remove handlers replace the whole
        /// list, while add and update reuse whatever list is in place.
        /// </summary>
        public List<LcdprTerceiros> lcdprImovelRural
        {
            get;
            set;
        }

        private void LcdprImovel_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Works on the list loaded by the before-remove handler, so every stored linked row is
            // marked Deleted before SaveLines.
            lcdprImovelRural.SetState(eState.Deleted);
            SaveLines(lcdprImovelRural);
        }

        private void LcdprImovel_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            // Reloads from the database so that rows dropped from the in-memory list are still
            // included, then saves them once before the parent row is removed.
            lcdprImovelRural = DBTaxOne.GetAll<LcdprTerceiros>(
               new KeyValuePair<string, object>(LcdprTerceiros.FieldsName.LcdprImovelId, ID));
            SaveLines(lcdprImovelRural);
        }

        private void LcdprImovel_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            // Re-stamps every linked row with the current ID, so rows added to the list since the
            // select are attached before saving.
            lcdprImovelRural.ForEach(c => c.LcdprImovelId = ID);
            SaveLines(lcdprImovelRural);
        }

        private void LcdprImovel_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Filters on the LcdprImovelId column equal to this row's ID, replacing any list built
            // up in memory.
            lcdprImovelRural = DBTaxOne.GetAll<LcdprTerceiros>(
            new KeyValuePair<string, object>(LcdprTerceiros.FieldsName.LcdprImovelId, ID));
        }

        private void LcdprImovel_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Same stamping as the update path, run once the parent row has been added so the ID
            // read here is its value after the add.
            lcdprImovelRural.ForEach(c => c.LcdprImovelId = ID);
            SaveLines(lcdprImovelRural);
        }
        #endregion
    }
}
