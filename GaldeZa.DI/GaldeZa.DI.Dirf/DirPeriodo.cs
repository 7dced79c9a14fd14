/*
 * Maps one DirfPeriodo table row through TableAdapter fields and holds three lists of child lines:
 * DirfMovimentos, DirfMovimentoCpfs and DirfMovimentosExterior. Event handlers registered in the
 * constructor tie the lists to the header's lifecycle. Before an add or update, ResidentesExterior
 * is recomputed from the foreign list. After an add or update, every line is stamped with the
 * header's Id and saved. After a select, all three lists are reloaded by Id, and after a remove,
 * the lines are marked deleted and saved. Filtered list properties at the end split the lines by
 * revenue code.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.DI.Dirf;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dirf
{
	public class DirfPeriodo : TableAdapter
	{
		/// <summary>
		/// The lists start out empty rather than null, so the handlers, ExisteResidentesExterior
		/// and the filtered properties can enumerate them before any load.
		/// </summary>
		public DirfPeriodo() : base(Definition.TableName, false)
		{
			DirfMovimentos = new List<DirfMovimento>();
			DirfMovimentoCpfs = new List<DirfMovimentoCpf>();
			DirfMovimentosExterior = new List<DirfMovimentoExterior>();

			// The before handlers run ahead of the write, so the ResidentesExterior value they set
			// is part of the row that is stored.
			OnBeforeAdd += DirfPeriodo_OnBeforeAdd;
			OnBeforeUpdate += DirfPeriodo_OnBeforeUpdate;
			OnAfterRemove += DirfPeriodo_OnAfterRemove;
			OnAfterSelect += DirfPeriodo_OnAfterSelect;

			// Update reuses the add handler, so after every update the child lines are stamped
			// with Id again and passed to SaveLines again.
			OnAfterAdd += DirfPeriodo_OnAfterAdd;
			OnAfterUpdate += DirfPeriodo_OnAfterAdd;

		}

		private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, "Nº", DbType.Int32, 11, 0, true, true);

		/// <summary>
		/// Key of the header row. LoadDirfMovimento and the other loaders use it to find child
		/// lines, and OnAfterAdd writes it into each line's DirfPeriodoId.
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
		/// The description passed to each field repeats the matching FieldsDescription entry, but
		/// as a separate literal.
		/// </summary>
		private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);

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
		private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, "Data Inicial", DbType.DateTime);

		public System.DateTime DataInicio
		{
			get
			{
				return m_DataInicio.GetDateTime();
			}
			set
			{
				m_DataInicio.Value = value;
			}
		}
		private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, "Data Final", DbType.DateTime);

		public System.DateTime DataFim
		{
			get
			{
				return m_DataFim.GetDateTime();
			}
			set
			{
				m_DataFim.Value = value;
			}
		}
		private TableAdapterField m_Retificadora = new TableAdapterField(FieldsName.Retificadora, "Indicador de retificadora", DbType.Boolean);

		public bool Retificadora
		{
			get
			{
				return m_Retificadora.GetBoolean();
			}
			set
			{
				m_Retificadora.Value = value;
			}
		}
		private TableAdapterField m_Cpf = new TableAdapterField(FieldsName.Cpf, "Cpf", 20);

		public string Cpf
		{
			get
			{
				return m_Cpf.GetString();
			}
			set
			{
				m_Cpf.Value = value;
			}
		}
		private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, "Nome", 60);

		public string Nome
		{
			get
			{
				return m_Nome.GetString();
			}
			set
			{
				m_Nome.Value = value;
			}
		}
		private TableAdapterField m_Ddd = new TableAdapterField(FieldsName.Ddd, "Ddd", 4);

		public string Ddd
		{
			get
			{
				return m_Ddd.GetString();
			}
			set
			{
				m_Ddd.Value = value;
			}
		}
		private TableAdapterField m_Fone = new TableAdapterField(FieldsName.Fone, "Fone", 15);

		public string Fone
		{
			get
			{
				return m_Fone.GetString();
			}
			set
			{
				m_Fone.Value = value;
			}
		}
		private TableAdapterField m_Ramal = new TableAdapterField(FieldsName.Ramal, "Ramal", 10);

		public string Ramal
		{
			get
			{
				return m_Ramal.GetString();
			}
			set
			{
				m_Ramal.Value = value;
			}
		}
		private TableAdapterField m_Fax = new TableAdapterField(FieldsName.Fax, "Fax", 15);

		public string Fax
		{
			get
			{
				return m_Fax.GetString();
			}
			set
			{
				m_Fax.Value = value;
			}
		}
		private TableAdapterField m_Email = new TableAdapterField(FieldsName.Email, "Email", 60);

		public string Email
		{
			get
			{
				return m_Email.GetString();
			}
			set
			{
				m_Email.Value = value;
			}
		}
		private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, "Cnpj", 20);

		public string Cnpj
		{
			get
			{
				return m_Cnpj.GetString();
			}
			set
			{
				m_Cnpj.Value = value;
			}
		}
		private TableAdapterField m_NomeEmpresa = new TableAdapterField(FieldsName.NomeEmpresa, "Nome empresarial", 150);

		public string NomeEmpresa
		{
			get
			{
				return m_NomeEmpresa.GetString();
			}
			set
			{
				m_NomeEmpresa.Value = value;
			}
		}
		private TableAdapterField m_NaturezaId = new TableAdapterField(FieldsName.NaturezaId, "Natureza Declarante", DbType.Int32);

		public int NaturezaId
		{
			get
			{
				return m_NaturezaId.GetInt32();
			}
			set
			{
				m_NaturezaId.Value = value;
			}
		}

		/// <summary>
		/// Stored under FieldsName.CpfResponsavelCnpj, although the backing field is named
		/// m_CpcResponsavelCnpj.
		/// </summary>
		private TableAdapterField m_CpcResponsavelCnpj = new TableAdapterField(FieldsName.CpfResponsavelCnpj, "CPF responsável perante o CNPJ", 20);

		public string CpfResponsavelCnpj
		{
			get
			{
				return m_CpcResponsavelCnpj.GetString();
			}
			set
			{
				m_CpcResponsavelCnpj.Value = value;
			}
		}
		private TableAdapterField m_SocioOstensivo = new TableAdapterField(FieldsName.SocioOstensivo, "Sócio Ostensivo", DbType.Boolean);

		public bool SocioOstensivo
		{
			get
			{
				return m_SocioOstensivo.GetBoolean();
			}
			set
			{
				m_SocioOstensivo.Value = value;
			}
		}

		private TableAdapterField m_DepositarioCreditoDecisaojudicial = new TableAdapterField(FieldsName.DepositarioCreditoDecisaojudicial, "Indicador de depositário de crédito decisão judicial", DbType.Boolean);

		public bool DepositarioCreditoDecisaojudicial
		{
			get
			{
				return m_DepositarioCreditoDecisaojudicial.GetBoolean();
			}
			set
			{
				m_DepositarioCreditoDecisaojudicial.Value = value;
			}
		}
		private TableAdapterField m_FundoClubeInvestimento = new TableAdapterField(FieldsName.FundoClubeInvestimento, "Indicador  de fundo ou clube de investimento", DbType.Boolean);

		public bool FundoClubeInvestimento
		{
			get
			{
				return m_FundoClubeInvestimento.GetBoolean();
			}
			set
			{
				m_FundoClubeInvestimento.Value = value;
			}
		}
		/// <summary>
		/// Any value assigned to this property is overwritten before add or update with
		/// ExisteResidentesExterior().
		/// </summary>
		private TableAdapterField m_ResidentesExterior = new TableAdapterField(FieldsName.ResidentesExterior, "Indicador de  domiciliados no exterior", DbType.Boolean);

		public bool ResidentesExterior
		{
			get
			{
				return m_ResidentesExterior.GetBoolean();
			}
			set
			{
				m_ResidentesExterior.Value = value;
			}
		}
		private TableAdapterField m_PagamentoPlanoSaude = new TableAdapterField(FieldsName.PagamentoPlanoSaude, "Indicador de plano privado de assistência à saúde", DbType.Boolean);

		public bool PagamentoPlanoSaude
		{
			get
			{
				return m_PagamentoPlanoSaude.GetBoolean();
			}
			set
			{
				m_PagamentoPlanoSaude.Value = value;
			}
		}
		private TableAdapterField m_PagamentoCopa = new TableAdapterField(FieldsName.PagamentoCopa, "Indicador de pagamentos relacionados à Copa", DbType.Boolean);

		public bool PagamentoCopa
		{
			get
			{
				return m_PagamentoCopa.GetBoolean();
			}
			set
			{
				m_PagamentoCopa.Value = value;
			}
		}
		private TableAdapterField m_PagamentoOlimpiada = new TableAdapterField(FieldsName.PagamentoOlimpiada, "Indicador de pagamentos relacionados aos Jogos Olímpicos", DbType.Boolean);

		public bool PagamentoOlimpiada
		{
			get
			{
				return m_PagamentoOlimpiada.GetBoolean();
			}
			set
			{
				m_PagamentoOlimpiada.Value = value;
			}
		}
		private TableAdapterField m_SituacaoEspecial = new TableAdapterField(FieldsName.SituacaoEspecial, "Situação Especial", DbType.Boolean);

		public bool SituacaoEspecial
		{
			get
			{
				return m_SituacaoEspecial.GetBoolean();
			}
			set
			{
				m_SituacaoEspecial.Value = value;
			}
		}
		private TableAdapterField m_DataEvento = new TableAdapterField(FieldsName.DataEvento, "Data Evento", DbType.DateTime);

		public System.DateTime DataEvento
		{
			get
			{
				return m_DataEvento.GetDateTime();
			}
			set
			{
				m_DataEvento.Value = value;
			}
		}

		/// <summary>
		/// Gives NaturezaId as DirfNaturezaDeclaranteEnum, and setting it stores the enum's integer
		/// value in NaturezaId. Casting an int to an enum does not check that a matching member
		/// exists, so an unknown stored number still comes back as an enum value.
		/// </summary>
		public DirfNaturezaDeclaranteEnum DirfNaturezaDeclaranteEnum { get { return (DirfNaturezaDeclaranteEnum)NaturezaId.To<int>(); } set { NaturezaId = (int)value; } }

		private TableAdapterField m_AnoReferenciaAtual = new TableAdapterField(FieldsName.AnoReferenciaAtual, "AnoReferenciaAtual", DbType.Boolean);

		public bool AnoReferenciaAtual
		{
			get
			{
				return m_AnoReferenciaAtual.GetBoolean();
			}
			set
			{
				m_AnoReferenciaAtual.Value = value;
			}
		}

		private TableAdapterField m_TipoData = new TableAdapterField(FieldsName.TipoData, "Tipo Data", DbType.Int32);

		public int TipoData
		{
			get
			{
				return m_TipoData.GetInt32();
			}
			set
			{
				m_TipoData.Value = value;
			}
		}

		/// <summary>
		/// Bases the flag on the in-memory foreign list at save time. For example, 0 lines in
		/// DirfMovimentosExterior saves false, and 3 lines saves true.
		/// </summary>
		private void DirfPeriodo_OnBeforeAdd(object sender, TableAdapterEventArgs e)
		{
			ResidentesExterior = ExisteResidentesExterior();
		}

		/// <summary>
		/// Same rule as on add, so an update that empties or fills the foreign list also updates
		/// the flag.
		/// </summary>
		private void DirfPeriodo_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
		{
			ResidentesExterior = ExisteResidentesExterior();
		}

		/// <summary>
		/// Handles both after-add and after-update. Every line in each list gets DirfPeriodoId set
		/// to the header's current Id before that list is passed to SaveLines, so lines built for a
		/// new header are linked to the Id it holds once the add is done. The lists are saved in
		/// this order: general lines, CPF lines, then foreign lines.
		/// </summary>
		private void DirfPeriodo_OnAfterAdd(object sender, TableAdapterEventArgs e)
		{
			DirfMovimentos.ForEach(c => { c.DirfPeriodoId = Id; });
			SaveLines(DirfMovimentos);

			DirfMovimentoCpfs.ForEach(c => { c.DirfPeriodoId = Id; });
			SaveLines(DirfMovimentoCpfs);

			DirfMovimentosExterior.ForEach(c => { c.DirfPeriodoId = Id; });
			SaveLines(DirfMovimentosExterior);
		}

		/// <summary>
		/// Replaces all three lists with the lines stored for this Id, so any line held in memory
		/// but not yet saved is dropped.
		/// </summary>
		private void DirfPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
		{
			LoadDirfMovimento();
			LoadDirfMovimentoCpf();
			LoadDirfMovimentoExterior();
		}

		/// <summary>
		/// A list that is empty is first loaded from the database, so stored lines that were never
		/// loaded are still found. Every line is then set to eState.Deleted and passed to
		/// SaveLines. A list that already holds lines is not reloaded, so only the lines in memory
		/// are marked.
		/// </summary>
		private void DirfPeriodo_OnAfterRemove(object sender, TableAdapterEventArgs e)
		{
			if (DirfMovimentos.IsEmpty())
				LoadDirfMovimento();
			DirfMovimentos.SetState(eState.Deleted);
			SaveLines(DirfMovimentos);

			if (DirfMovimentoCpfs.IsEmpty())
				LoadDirfMovimentoCpf();
			DirfMovimentoCpfs.SetState(eState.Deleted);
			SaveLines(DirfMovimentoCpfs);

			if (DirfMovimentosExterior.IsEmpty())
				LoadDirfMovimentoExterior();
			DirfMovimentosExterior.SetState(eState.Deleted);
			SaveLines(DirfMovimentosExterior);
		}

		/// <summary>
		/// Assigns a new list holding the DirfMovimento rows whose DirfPeriodoId equals Id. The two
		/// loaders below do the same for DirfMovimentoCpf and DirfMovimentoExterior.
		/// </summary>
		public void LoadDirfMovimento()
		{
			DirfMovimentos = DBTaxOne.GetAll<DirfMovimento>(new KeyValuePair<string, object>(DirfMovimento.FieldsName.DirfPeriodoId, Id));
		}

		public void LoadDirfMovimentoCpf()
		{
			DirfMovimentoCpfs = DBTaxOne.GetAll<DirfMovimentoCpf>(new KeyValuePair<string, object>(DirfMovimentoCpf.FieldsName.DirfPeriodoId, Id));
		}

		public void LoadDirfMovimentoExterior()
		{
			DirfMovimentosExterior = DBTaxOne.GetAll<DirfMovimentoExterior>(new KeyValuePair<string, object>(DirfMovimentoExterior.FieldsName.DirfPeriodoId, Id));
		}

		/// <summary>
		/// Counts in-memory lines only. A header whose foreign list was never loaded reports false,
		/// whatever is stored in the database.
		/// </summary>
		public bool ExisteResidentesExterior()
		{
			return DirfMovimentosExterior.Count > 0;
		}

		/// <summary>
		/// Chains to the default constructor first, so the handlers are registered and the lists
		/// created before CopyBy copies from periodo.
		/// </summary>
		public DirfPeriodo(DirfPeriodo periodo) : this()
		{
			CopyBy(periodo);
		}

		/// <summary>
		/// Table name given to the TableAdapter base constructor.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "DirfPeriodo";
		}

		/// <summary>
		/// Column names; each TableAdapterField above is built with one of these, and the Load
		/// methods use the child classes' own FieldsName.DirfPeriodoId.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string DataInicio = "DataInicio";
			public static readonly string DataFim = "DataFim";
			public static readonly string Retificadora = "Retificadora";
			public static readonly string Cpf = "Cpf";
			public static readonly string Nome = "Nome";
			public static readonly string Ddd = "Ddd";
			public static readonly string Fone = "Fone";
			public static readonly string Ramal = "Ramal";
			public static readonly string Fax = "Fax";
			public static readonly string Email = "Email";
			public static readonly string Cnpj = "Cnpj";
			public static readonly string NomeEmpresa = "NomeEmpresa";
			public static readonly string NaturezaId = "NaturezaId";
			public static readonly string CpfResponsavelCnpj = "CpfResponsavelCnpj";
			public static readonly string SocioOstensivo = "SocioOstensivo";
			public static readonly string DepositarioCreditoDecisaojudicial = "DepositarioCreditoDecisaojudicial";
			public static readonly string FundoClubeInvestimento = "FundoClubeInvestimento";
			public static readonly string ResidentesExterior = "ResidentesExterior";
			public static readonly string PagamentoPlanoSaude = "PagamentoPlanoSaude";
			public static readonly string PagamentoCopa = "PagamentoCopa";
			public static readonly string PagamentoOlimpiada = "PagamentoOlimpiada";
			public static readonly string SituacaoEspecial = "SituacaoEspecial";
			public static readonly string DataEvento = "DataEvento";
			public static readonly string AnoReferenciaAtual = "AnoReferenciaAtual";
			public static readonly string TipoData = "TipoData";
		}

		/// <summary>
		/// Display texts matching the descriptions passed to the TableAdapterField constructors
		/// above.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntidadeId = "Entidade";
			public static readonly string DataInicio = "Data Inicial";
			public static readonly string DataFim = "Data Final";
			public static readonly string Retificadora = "Indicador de retificadora";
			public static readonly string Cpf = "Cpf";
			public static readonly string Nome = "Nome";
			public static readonly string Ddd = "Ddd";
			public static readonly string Fone = "Fone";
			public static readonly string Ramal = "Ramal";
			public static readonly string Fax = "Fax";
			public static readonly string Email = "Email";
			public static readonly string Cnpj = "Cnpj";
			public static readonly string NomeEmpresa = "Nome empresarial";
			public static readonly string NaturezaId = "Natureza Declarante";
			public static readonly string CpfResponsavelCnpj = "CPF responsável perante o CNPJ";
			public static readonly string SocioOstensivo = "Sócio Ostensivo";
			public static readonly string DepositarioCreditoDecisaojudicial = "Indicador de depositário de crédito decisão judicial";
			public static readonly string FundoClubeInvestimento = "Indicador  de fundo ou clube de investimento";
			public static readonly string ResidentesExterior = "Indicador de  domiciliados no exterior";
			public static readonly string PagamentoPlanoSaude = "Indicador de plano privado de assistência à saúde";
			public static readonly string PagamentoCopa = "Indicador de pagamentos relacionados à Copa";
			public static readonly string PagamentoOlimpiada = "Indicador de pagamentos relacionados aos Jogos Olímpicos";
			public static readonly string SituacaoEspecial = "Situação Especial";
			public static readonly string DataEvento = "Data Evento";
			public static readonly string AnoReferenciaAtual = "AnoReferenciaAtual";
			public static readonly string TipoData = "Tipo Data";
		}

		public List<DirfMovimento> DirfMovimentos { get; set; }

		public List<DirfMovimentoCpf> DirfMovimentoCpfs { get; set; }

		public List<DirfMovimentoExterior> DirfMovimentosExterior { get; set; }

		/// <summary>
		/// The getter returns a new list of lines whose CodigoReceita differs from
		/// DirfConstantes.CodReceitaPrev, so adding to that list does not change DirfMovimentos.
		/// The setter keeps the CodReceitaPrev lines and appends the given ones. For example,
		/// [Prev, A, B] set to [C] becomes [Prev, C]. The value is not filtered, so a given line
		/// with CodReceitaPrev is stored and then only appears outside this view. A null value
		/// makes Concat throw ArgumentNullException.
		/// </summary>
		public List<DirfMovimento> DirfMovimentosCnpj
		{
			get => DirfMovimentos.Where(c => c.CodigoReceita != DirfConstantes.CodReceitaPrev).ToList();
			set => DirfMovimentos = DirfMovimentos.Where(c => c.CodigoReceita == DirfConstantes.CodReceitaPrev).Concat(value).ToList();
		}

		/// <summary>
		/// Same split over DirfMovimentoCpfs: the getter excludes CodReceitaPrev lines, and the
		/// setter replaces only the non-Prev lines.
		/// </summary>
		public List<DirfMovimentoCpf> DirfMovCpf
		{
			get => DirfMovimentoCpfs.Where(c => c.CodigoReceita != DirfConstantes.CodReceitaPrev).ToList();
			set => DirfMovimentoCpfs = DirfMovimentoCpfs.Where(c => c.CodigoReceita == DirfConstantes.CodReceitaPrev).Concat(value).ToList();
		}

		/// <summary>
		/// Complement of DirfMovCpf: the getter keeps only CodReceitaPrev lines, and the setter
		/// keeps the other lines and appends the value. For example, [Prev1, A] set to [Prev2]
		/// becomes [A, Prev2].
		/// </summary>
		public List<DirfMovimentoCpf> DirfMovCpfPrev
		{
			get => DirfMovimentoCpfs.Where(c => c.CodigoReceita == DirfConstantes.CodReceitaPrev).ToList();
			set => DirfMovimentoCpfs = DirfMovimentoCpfs.Where(c => c.CodigoReceita != DirfConstantes.CodReceitaPrev).Concat(value).ToList();
		}

		/// <summary>
		/// The getter keeps foreign lines whose CodigoReceita is in
		/// DirfConstantes.ReceitasExterior. The setter keeps the lines whose code is not in that
		/// set and appends the value, so lines with other codes survive the assignment.
		/// </summary>
		public List<DirfMovimentoExterior> DirfMovRendimentoExterior
		{
			get => DirfMovimentosExterior.Where(c => DirfConstantes.ReceitasExterior.Contains(c.CodigoReceita)).ToList();
			set => DirfMovimentosExterior = DirfMovimentosExterior.Where(c => !DirfConstantes.ReceitasExterior.Contains(c.CodigoReceita)).Concat(value).ToList();
		}
	}
}
