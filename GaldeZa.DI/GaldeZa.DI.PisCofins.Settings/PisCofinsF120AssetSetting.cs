/*
 * Maps one row of the PisCofinsF120AssetSetting table to typed properties. Each column has a
 * TableAdapterField built from its name in FieldsName and its label in FieldsDescription, and each
 * property's getter and setter read or write that field. The default constructor passes the table
 * name to the TableAdapter base, sets AquisicaoId to -1 and attaches one check to both the add and
 * the update events. That check throws when CstPis or CstCofins is null or empty. The copy
 * constructor runs the default constructor first, then applies CopyBy on top of those defaults.
 */
using System;

using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings

{
	/// <summary>
	/// Adds only column declarations, property wrappers and a save-time check to TableAdapter.
	/// </summary>
	public class PisCofinsF120AssetSetting : TableAdapter
    {
		/// <summary>
		/// Its only value is the table name the default constructor passes to the base.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "PisCofinsF120AssetSetting";
		}
		/// <summary>
		/// Column names, one per private field below; each is the first argument of its field, so
		/// renaming an entry changes the name that field is registered with.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntityId = "EntityId";
			public static readonly string AssetClass = "AssetClass";
			public static readonly string AssetClassDesc = "AssetClassDesc";
			public static readonly string TipoCreditoId = "TipoCreditoId";
			public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
			public static readonly string IdentificacaoGrupoId = "IdentificacaoGrupoId";
			public static readonly string UtilizacaoId = "UtilizacaoId";
			public static readonly string CstPis = "CstPis";
			public static readonly string AliqPis = "AliqPis";
			public static readonly string CstCofins = "CstCofins";
			public static readonly string AliqCofins = "AliqCofins";
			public static readonly string QryGroupId = "QryGroupId";
			public static readonly string Depreciacao = "Depreciacao";
			public static readonly string AcctCode = "AcctCode";
			public static readonly string TipoTransacao = "TipoTransacao";
			public static readonly string AquisicaoId = "AquisicaoId";
			public static readonly string ContaContabil = "ContaContabil";
			public static readonly string TipoCreditoF120Id = "TipoCreditoF120Id";
			public static readonly string ExclusaoICMS = "ExclusaoICMS";
			public static readonly string ExclusaoIPI = "ExclusaoIPI";
		}
		/// <summary>
		/// Display labels, one per column name, passed as the second argument of each field; they
		/// do not change the column names.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntityId = "Entidade";
			public static readonly string AssetClass = "Classe do Ativo";
			public static readonly string AssetClassDesc = "Nome da Classe";
			public static readonly string TipoCreditoId = "Tipo de Credito";
			public static readonly string BaseCalculoCreditoId = "Base de Cálculo Crédito";
			public static readonly string IdentificacaoGrupoId = "Identificação Grupo";
			public static readonly string UtilizacaoId = "Utilização";
			public static readonly string CstPis = "Cst Pis";
			public static readonly string AliqPis = "Aliq. Pis";
			public static readonly string CstCofins = "Cst Cofins";
			public static readonly string AliqCofins = "Aliq. Cofins";
			public static readonly string QryGroupId = "Car. Desconsideradas";
			public static readonly string Depreciacao = "Depreciação";
			public static readonly string AcctCode = "Conta Contábil";
			public static readonly string TipoTransacao = "Tipo Transação";
			public static readonly string AquisicaoId = "Aquisição";
			public static readonly string ContaContabil = "Conta Contábil F120";
			public static readonly string TipoCreditoF120Id = "Tipo de Crédito F120";
			public static readonly string ExclusaoICMS = "Exclusão de ICMS da Depreciação";
			public static readonly string ExclusaoIPI = "Exclusão de IPI da Depreciação";
		}
		#region "Membros Privados"

		/// <summary>
		/// Id is the only field built with extra arguments (11, 0, true, true) after its DbType;
		/// every other field passes just a DbType or a single integer.
		/// </summary>
		private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, System.Data.DbType.Int32);
		/// <summary>
		/// Text columns pass an integer instead of a DbType: 30 here, 200 for AssetClassDesc, 10
		/// for both CST codes and 50 for AcctCode.
		/// </summary>
		private TableAdapterField m_AssetClass = new TableAdapterField(FieldsName.AssetClass, FieldsDescription.AssetClass, 30);
		private TableAdapterField m_AssetClassDesc = new TableAdapterField(FieldsName.AssetClassDesc, FieldsDescription.AssetClassDesc, 200);
		private TableAdapterField m_TipoCreditoId = new TableAdapterField(FieldsName.TipoCreditoId, FieldsDescription.TipoCreditoId, System.Data.DbType.Int32);
		private TableAdapterField m_BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, System.Data.DbType.Int32);
		private TableAdapterField m_IdentificacaoGrupoId = new TableAdapterField(FieldsName.IdentificacaoGrupoId, FieldsDescription.IdentificacaoGrupoId, System.Data.DbType.Int32);
		private TableAdapterField m_UtilizacaoId = new TableAdapterField(FieldsName.UtilizacaoId, FieldsDescription.UtilizacaoId, System.Data.DbType.Int32);
		private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 10);
		/// <summary>
		/// The two rates are Decimal columns, read back through GetDecimal in AliqPis and
		/// AliqCofins.
		/// </summary>
		private TableAdapterField m_AliqPis = new TableAdapterField(FieldsName.AliqPis, FieldsDescription.AliqPis, System.Data.DbType.Decimal);
		private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 10);
		private TableAdapterField m_AliqCofins = new TableAdapterField(FieldsName.AliqCofins, FieldsDescription.AliqCofins, System.Data.DbType.Decimal);
		private TableAdapterField m_QryGroupId = new TableAdapterField(FieldsName.QryGroupId, FieldsDescription.QryGroupId, System.Data.DbType.Int32);
		private TableAdapterField m_Depreciacao = new TableAdapterField(FieldsName.Depreciacao, FieldsDescription.Depreciacao, 15);
		private TableAdapterField m_AcctCode = new TableAdapterField(FieldsName.AcctCode, FieldsDescription.AcctCode, 50);
		private TableAdapterField m_TipoTransacao = new TableAdapterField(FieldsName.TipoTransacao, FieldsDescription.TipoTransacao, 20);
		private TableAdapterField m_AquisicaoId = new TableAdapterField(FieldsName.AquisicaoId, FieldsDescription.AquisicaoId, System.Data.DbType.Int32);
		private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
		private TableAdapterField m_TipoCreditoF120Id = new TableAdapterField(FieldsName.TipoCreditoF120Id, FieldsDescription.TipoCreditoF120Id, System.Data.DbType.Int32);
		/// <summary>
		/// The two exclusion flags are the only Boolean columns, read back with GetBool.
		/// </summary>
		private TableAdapterField m_ExclusaoICMS = new TableAdapterField(FieldsName.ExclusaoICMS, FieldsDescription.ExclusaoICMS, System.Data.DbType.Boolean);
		private TableAdapterField m_ExclusaoIPI = new TableAdapterField(FieldsName.ExclusaoIPI, FieldsDescription.ExclusaoIPI, System.Data.DbType.Boolean);

		#endregion

		#region "Construtores"

		/// <summary>
		/// Passes the table name and true to the base, then sets the default and the handlers; the
		/// copy constructor chains here, so these steps run for every instance.
		/// </summary>
		public PisCofinsF120AssetSetting() : base(Definition.TableName, true)
		{
			// Written through the property, so a new object reports -1 until a caller or CopyBy
			// changes it.
			AquisicaoId = -1;
			// One handler serves both add and update, so the CST rule applies to new rows and
			// edits alike, and any check added to the handler covers both.
			OnBeforeAdd += PisCofinsF120OnBeforeSave;
			OnBeforeUpdate += PisCofinsF120OnBeforeSave;
		}

		/// <summary>
		/// Reads the properties rather than the event arguments, so it checks whatever this object
		/// holds when the base raises the event. The PIS check runs first: if both codes are empty,
		/// only the PIS message is thrown.
		/// </summary>
		private void PisCofinsF120OnBeforeSave(object Sender, TableAdapterEventArgs e)
		{
			// Null and an empty string both fail. A value of only spaces passes, because
			// IsNullOrEmpty does not trim.
			if (string.IsNullOrEmpty(CstPis))
			{
				throw new Exception("O campo [CST do PIS] do parâmetro é obrigatório.");
			}
			
			// Reached only after CstPis has passed, so this message appears only when PIS is set
			// and COFINS is missing.
			if (string.IsNullOrEmpty(CstCofins))
			{
				throw new Exception("O campo [CST do COFINS] do parâmetro é obrigatório.");
			}
		}

		/// <summary>
		/// Chaining to this() means the copy already has AquisicaoId at -1 and both handlers
		/// attached before any values are copied.
		/// </summary>
		public PisCofinsF120AssetSetting(PisCofinsF120AssetSetting pPisCofinsF120AssetSetting) : this()
		{
			// CopyBy is inherited from the base. Any value it writes to AquisicaoId replaces the
			// -1 set just before.
			CopyBy(pPisCofinsF120AssetSetting);
		}

		#endregion

		#region "Propriedades"

		/// <summary>
		/// Each property below only wraps its field. The getter converts with the field's Get
		/// method for the property's type, and the setter stores the value without any checks.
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

		public int EntityId
		{			
			get
			{
				return m_EntityId.GetInt32();
			}
			set
			{
				m_EntityId.Value = value;
			}
		}

		public string AssetClass
		{			
			get
			{
				return m_AssetClass.GetString();
			}
			set
			{
				m_AssetClass.Value = value;
			}
		}

		public string AssetClassDesc
		{			
			get
			{
				return m_AssetClassDesc.GetString();
			}
			set
			{
				m_AssetClassDesc.Value = value;
			}
		}

		public int TipoCreditoId
		{			
			get
			{
				return m_TipoCreditoId.GetInt32();
			}
			set
			{
				m_TipoCreditoId.Value = value;
			}
		}

		public int BaseCalculoCreditoId
		{			
			get
			{
				return m_BaseCalculoCreditoId.GetInt32();
			}
			set
			{
				m_BaseCalculoCreditoId.Value = value;
			}
		}

		public int IdentificacaoGrupoId
		{			
			get
			{
				return m_IdentificacaoGrupoId.GetInt32();
			}
			set
			{
				m_IdentificacaoGrupoId.Value = value;
			}
		}

		public int UtilizacaoId
		{			
			get
			{
				return m_UtilizacaoId.GetInt32();
			}
			set
			{
				m_UtilizacaoId.Value = value;
			}
		}

		/// <summary>
		/// One of the two values the save check requires. Setting it to null or an empty string
		/// makes that check throw.
		/// </summary>
		public string CstPis
		{			
			get
			{
				return m_CstPis.GetString();
			}
			set
			{
				m_CstPis.Value = value;
			}
		}

		/// <summary>
		/// Stored as given; nothing here limits the rate's range or sign.
		/// </summary>
		public decimal AliqPis
		{			
			get
			{
				return m_AliqPis.GetDecimal();
			}
			set
			{
				m_AliqPis.Value = value;
			}
		}

		/// <summary>
		/// The second value the save check requires; it is tested only after CstPis passes.
		/// </summary>
		public string CstCofins
		{			
			get
			{
				return m_CstCofins.GetString();
			}
			set
			{
				m_CstCofins.Value = value;
			}
		}

		public decimal AliqCofins
		{			
			get
			{
				return m_AliqCofins.GetDecimal();
			}
			set
			{
				m_AliqCofins.Value = value;
			}
		}

		public int QryGroupId
		{			
			get
			{
				return m_QryGroupId.GetInt32();
			}
			set
			{
				m_QryGroupId.Value = value;
			}
		}

		public string Depreciacao
		{			
			get
			{
				return m_Depreciacao.GetString();
			}
			set
			{
				m_Depreciacao.Value = value;
			}
		}

		public string AcctCode
		{			
			get
			{
				return m_AcctCode.GetString();
			}
			set
			{
				m_AcctCode.Value = value;
			}
		}

		public string TipoTransacao
		{			
			get
			{
				return m_TipoTransacao.GetString();
			}
			set
			{
				m_TipoTransacao.Value = value;
			}
		}

		/// <summary>
		/// The only property the constructor assigns, giving -1 on every new instance.
		/// </summary>
		public int AquisicaoId
		{			
			get
			{
				return m_AquisicaoId.GetInt32();
			}
			set
			{
				m_AquisicaoId.Value = value;
			}
		}

		public string ContaContabil
		{			
			get
			{
				return m_ContaContabil.GetString();
			}
			set
			{
				m_ContaContabil.Value = value;
			}
		}

		public int TipoCreditoF120Id
		{			
			get
			{
				return m_TipoCreditoF120Id.GetInt32();
			}
			set
			{
				m_TipoCreditoF120Id.Value = value;
			}
		}

		/// <summary>
		/// Independent of ExclusaoIPI, and neither flag is read by the save check.
		/// </summary>
		public bool ExclusaoICMS
		{			
			get
			{
				return m_ExclusaoICMS.GetBool();
			}
			set
			{
				m_ExclusaoICMS.Value = value;
			}
		}

		public bool ExclusaoIPI
		{			
			get
			{
				return m_ExclusaoIPI.GetBool();
			}
			set
			{
				m_ExclusaoIPI.Value = value;
			}
		}

		#endregion
	}

}
