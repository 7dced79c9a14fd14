/*
 * Holds the data of one record of the table named by Definition.TableName as an object derived
 * from TableAdapter. Each of its 46 TableAdapterField members is built from three parts: a name
 * from FieldsName, a label from Description, and either a System.Data.DbType or a bare number. A
 * typed public property reads and writes that one member and no other. Both constructors hand the
 * table name to TableAdapter, and the copy constructor runs the parameterless one before passing
 * the source to CopyBy. The nested structs hold only static readonly strings, so names and labels
 * are shared by all instances while every instance gets its own field objects.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
	/// <summary>
	/// Each property is a thin typed wrapper: the getter calls the Get method that matches the
	/// DbType its field was declared with, and the setter assigns to Value. The pairings are Int32
	/// to GetInt32, Decimal to GetDecimal, DateTime to GetDateTime and Boolean to GetBool, while
	/// every field built with a number instead of a DbType is read with GetString. The two sides
	/// are written separately and nothing in this class checks that they agree, so change both
	/// together when a field's type changes.
	/// </summary>
	public class RegistroDetalheRelacaoServicosTomados : TableAdapter
	{
		/// <summary>
		/// ID is the only field built with the longer overload. The extra arguments 11, 0, true and
		/// true are interpreted by TableAdapterField and are given to no other field here, so
		/// whatever they select applies to ID alone.
		/// </summary>
		private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, Description.ID, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField _RESTApuracaoId = new TableAdapterField(FieldsName.RESTApuracaoId, Description.RESTApuracaoId, System.Data.DbType.Int32);
		/// <summary>
		/// The name passed here is FieldsName.IdRegistroHeaderIdentificacaoPrestadorServico, whose
		/// value is IdRegistroIdentificadorServico, not the property's own name. Code that looks
		/// this field up by name must use the FieldsName entry, and renaming the property leaves
		/// the stored name unchanged.
		/// </summary>
		private TableAdapterField _IdRegistroHeaderIdentificacaoPrestadorServico = new TableAdapterField(FieldsName.IdRegistroHeaderIdentificacaoPrestadorServico, Description.IdRegistroHeaderIdentificacaoPrestadorServico, System.Data.DbType.Int32);
		private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, Description.DocEntry, System.Data.DbType.Int32);
		private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, Description.ObjType, System.Data.DbType.Int32);
		/// <summary>
		/// From here on, a bare number in place of a DbType marks a field that is exposed as a
		/// string: 1 here, 12 for the next string field and 150 for RazaoSocial further down. The
		/// number goes to TableAdapterField unchanged; no setter in this class trims or checks a
		/// value against it.
		/// </summary>
		private TableAdapterField _IdentificadorTipoRegistro = new TableAdapterField(FieldsName.IdentificadorTipoRegistro, Description.IdentificadorTipoRegistro, 1);
		private TableAdapterField _NumeroServico = new TableAdapterField(FieldsName.NumeroServico, Description.NumeroServico, System.Data.DbType.Int32);
		private TableAdapterField _InscricaoMunicipalTerceiroPrestador = new TableAdapterField(FieldsName.InscricaoMunicipalTerceiroPrestador, Description.InscricaoMunicipalTerceiroPrestador, 12);
		private TableAdapterField _NomeTerceiroPrestador = new TableAdapterField(FieldsName.NomeTerceiroPrestador, Description.NomeTerceiroPrestador, 50);
		private TableAdapterField _CnpjCpfTerceiroPrestador = new TableAdapterField(FieldsName.CnpjCpfTerceiroPrestador, Description.CnpjCpfTerceiroPrestador, 14);
		/// <summary>
		/// The invoice and receipt numbers of the third-party provider are Int32 fields, unlike
		/// NumeroNF further down, which is a string field with 50. A number with leading zeros or
		/// letters can only be carried by NumeroNF.
		/// </summary>
		private TableAdapterField _NumeroNotaFiscalTerceiroPrestador = new TableAdapterField(FieldsName.NumeroNotaFiscalTerceiroPrestador, Description.NumeroNotaFiscalTerceiroPrestador, System.Data.DbType.Int32);
		private TableAdapterField _NumeroReciboTerceiroPrestador = new TableAdapterField(FieldsName.NumeroReciboTerceiroPrestador, Description.NumeroReciboTerceiroPrestador, System.Data.DbType.Int32);
		/// <summary>
		/// DataPagamentoServico and DataPagamento below are separate DateTime fields, so writing
		/// one never changes the other.
		/// </summary>
		private TableAdapterField _DataPagamentoServico = new TableAdapterField(FieldsName.DataPagamentoServico, Description.DataPagamentoServico, System.Data.DbType.DateTime);
		private TableAdapterField _TipoPessoa = new TableAdapterField(FieldsName.TipoPessoa, Description.TipoPessoa, 1);
		/// <summary>
		/// AliquotaImposto and the later Aliquota are separate Decimal fields, and no precision or
		/// scale is given for either in this class.
		/// </summary>
		private TableAdapterField _AliquotaImposto = new TableAdapterField(FieldsName.AliquotaImposto, Description.AliquotaImposto, System.Data.DbType.Decimal);
		private TableAdapterField _DataEmissaoNotaFiscalRecibo = new TableAdapterField(FieldsName.DataEmissaoNotaFiscalRecibo, Description.DataEmissaoNotaFiscalRecibo, System.Data.DbType.DateTime);
		/// <summary>
		/// This is the only Boolean field, and its property reads it through GetBool.
		/// </summary>
		private TableAdapterField _PrestadorCadastradoPrefeituraGoiania = new TableAdapterField(FieldsName.PrestadorCadastradoPrefeituraGoiania, Description.PrestadorCadastradoPrefeituraGoiania, System.Data.DbType.Boolean);
		/// <summary>
		/// The city code is a string field with 6 rather than an integer, so the property accepts a
		/// code with leading zeros exactly as written.
		/// </summary>
		private TableAdapterField _CodigoCidadeDoPrestadorServico = new TableAdapterField(FieldsName.CodigoCidadeDoPrestadorServico, Description.CodigoCidadeDoPrestadorServico, 6);
		private TableAdapterField _ValorBaseCalculoISS = new TableAdapterField(FieldsName.ValorBaseCalculoISS, Description.ValorBaseCalculoISS, System.Data.DbType.Decimal);
		private TableAdapterField _ValorNotaFiscal = new TableAdapterField(FieldsName.ValorNotaFiscal, Description.ValorNotaFiscal, System.Data.DbType.Decimal);
		/// <summary>
		/// TipoRecolhimento and TipoServicoDoPrestador are plain Int32 fields. The codes they may
		/// hold are not defined or checked anywhere in this class.
		/// </summary>
		private TableAdapterField _TipoRecolhimento = new TableAdapterField(FieldsName.TipoRecolhimento, Description.TipoRecolhimento, System.Data.DbType.Int32);
		/// <summary>
		/// The AIDF number is a string field with 7, and its year is the separate Int32 field on
		/// the next line. They are set independently, and nothing here requires both to be filled.
		/// </summary>
		private TableAdapterField _NumeroAIDFNotaFiscal = new TableAdapterField(FieldsName.NumeroAIDFNotaFiscal, Description.NumeroAIDFNotaFiscal, 7);
		private TableAdapterField _AnoAIDFNotaFiscal = new TableAdapterField(FieldsName.AnoAIDFNotaFiscal, Description.AnoAIDFNotaFiscal, System.Data.DbType.Int32);
		private TableAdapterField _TipoServicoDoPrestador = new TableAdapterField(FieldsName.TipoServicoDoPrestador, Description.TipoServicoDoPrestador, System.Data.DbType.Int32);
		private TableAdapterField _AtividadeBaseCalculoReduzida = new TableAdapterField(FieldsName.AtividadeBaseCalculoReduzida, Description.AtividadeBaseCalculoReduzida, 2);
		/// <summary>
		/// The fields from Modelo down to UnidadeEconomica form a second set whose labels resemble
		/// earlier ones: NumeroNF and NumeroNotaFiscalTerceiroPrestador, ValorDoc and
		/// ValorNotaFiscal, CNPJCPFTerceiro and CnpjCpfTerceiroPrestador. Each is its own
		/// TableAdapterField, so filling one set leaves the other untouched.
		/// </summary>
		private TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, Description.Modelo, 10);
		private TableAdapterField _NumeroNF = new TableAdapterField(FieldsName.NumeroNF, Description.NumeroNF, 50);
		private TableAdapterField _ValorTributavel = new TableAdapterField(FieldsName.ValorTributavel, Description.ValorTributavel, System.Data.DbType.Decimal);
		private TableAdapterField _ValorDoc = new TableAdapterField(FieldsName.ValorDoc, Description.ValorDoc, System.Data.DbType.Decimal);
		private TableAdapterField _Aliquota = new TableAdapterField(FieldsName.Aliquota, Description.Aliquota, System.Data.DbType.Decimal);
		private TableAdapterField _DataEmissao = new TableAdapterField(FieldsName.DataEmissao, Description.DataEmissao, System.Data.DbType.DateTime);
		private TableAdapterField _DataPagamento = new TableAdapterField(FieldsName.DataPagamento, Description.DataPagamento, System.Data.DbType.DateTime);
		private TableAdapterField _CNPJCPFTerceiro = new TableAdapterField(FieldsName.CNPJCPFTerceiro, Description.CNPJCPFTerceiro, 14);
		private TableAdapterField _RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, Description.RazaoSocial, 150);
		private TableAdapterField _InscricaoMunicipalPrestador = new TableAdapterField(FieldsName.InscricaoMunicipalPrestador, Description.InscricaoMunicipalPrestador, 50);
		/// <summary>
		/// ImpostoRetido, TributadoMunicipio and UnidadeEconomica are one-character string fields
		/// rather than Boolean, unlike PrestadorCadastradoPrefeituraGoiania. The characters they
		/// accept are not defined in this class.
		/// </summary>
		private TableAdapterField _ImpostoRetido = new TableAdapterField(FieldsName.ImpostoRetido, Description.ImpostoRetido, 1);
		private TableAdapterField _CEP = new TableAdapterField(FieldsName.CEP, Description.CEP, 10);
		private TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, Description.Endereco, 150);
		private TableAdapterField _NumeroEndereco = new TableAdapterField(FieldsName.NumeroEndereco, Description.NumeroEndereco, 10);
		private TableAdapterField _Bairro = new TableAdapterField(FieldsName.Bairro, Description.Bairro, 60);
		private TableAdapterField _Cidade = new TableAdapterField(FieldsName.Cidade, Description.Cidade, 60);
		/// <summary>
		/// Estado and CodigoArea are both declared with 2, the same number used for
		/// AtividadeBaseCalculoReduzida.
		/// </summary>
		private TableAdapterField _Estado = new TableAdapterField(FieldsName.Estado, Description.Estado, 2);
		private TableAdapterField _CodigoArea = new TableAdapterField(FieldsName.CodigoArea, Description.CodigoArea, 2);
		private TableAdapterField _TributadoMunicipio = new TableAdapterField(FieldsName.TributadoMunicipio, Description.TributadoMunicipio, 1);
		private TableAdapterField _ItemLC = new TableAdapterField(FieldsName.ItemLC, Description.ItemLC, 10);
		private TableAdapterField _UnidadeEconomica = new TableAdapterField(FieldsName.UnidadeEconomica, Description.UnidadeEconomica, 1);

		/// <summary>
		/// Passes the table name and false to TableAdapter. C# runs the field initializers above
		/// before this base call, so all 46 field objects already exist while the base constructor
		/// runs.
		/// </summary>
		public RegistroDetalheRelacaoServicosTomados() : base(Definition.TableName, false) { }

		/// <summary>
		/// Chains to the parameterless constructor first, so this instance has its own field
		/// objects and the same table name before the source record reaches CopyBy. What gets
		/// copied, and what happens with a null source, is decided by TableAdapter.
		/// </summary>
		public RegistroDetalheRelacaoServicosTomados(RegistroDetalheRelacaoServicosTomados registroDetalheRelacaoServicosTomados) : this()
		{
			base.CopyBy(registroDetalheRelacaoServicosTomados);
		}

		/// <summary>
		/// Like the other Int32 properties, ID returns a plain int. An unset field therefore shows
		/// up as whatever GetInt32 yields for it, never as null.
		/// </summary>
		public int ID
		{
			get { return this._ID.GetInt32(); }
			set { this._ID.Value = value; }
		}

		public int RESTApuracaoId
		{
			get { return this._RESTApuracaoId.GetInt32(); }
			set { this._RESTApuracaoId.Value = value; }
		}

		public int DocEntry
		{
			get { return this._DocEntry.GetInt32(); }
			set { this._DocEntry.Value = value; }
		}

		public int ObjType
		{
			get { return this._ObjType.GetInt32(); }
			set { this._ObjType.Value = value; }
		}

		/// <summary>
		/// Reads and writes the field stored under the name IdRegistroIdentificadorServico, not one
		/// named after this property.
		/// </summary>
		public int IdRegistroHeaderIdentificacaoPrestadorServico
		{
			get { return this._IdRegistroHeaderIdentificacaoPrestadorServico.GetInt32(); }
			set { this._IdRegistroHeaderIdentificacaoPrestadorServico.Value = value; }
		}

		public string IdentificadorTipoRegistro
		{
			get { return this._IdentificadorTipoRegistro.GetString(); }
			set { this._IdentificadorTipoRegistro.Value = value; }
		}

		public int NumeroServico
		{
			get { return this._NumeroServico.GetInt32(); }
			set { this._NumeroServico.Value = value; }
		}

		public string InscricaoMunicipalTerceiroPrestador
		{
			get { return this._InscricaoMunicipalTerceiroPrestador.GetString(); }
			set { this._InscricaoMunicipalTerceiroPrestador.Value = value; }
		}

		public string NomeTerceiroPrestador
		{
			get { return this._NomeTerceiroPrestador.GetString(); }
			set { this._NomeTerceiroPrestador.Value = value; }
		}

		public string CnpjCpfTerceiroPrestador
		{
			get { return this._CnpjCpfTerceiroPrestador.GetString(); }
			set { this._CnpjCpfTerceiroPrestador.Value = value; }
		}

		public int NumeroNotaFiscalTerceiroPrestador
		{
			get { return this._NumeroNotaFiscalTerceiroPrestador.GetInt32(); }
			set { this._NumeroNotaFiscalTerceiroPrestador.Value = value; }
		}

		public int NumeroReciboTerceiroPrestador
		{
			get { return this._NumeroReciboTerceiroPrestador.GetInt32(); }
			set { this._NumeroReciboTerceiroPrestador.Value = value; }
		}

		/// <summary>
		/// The property type is non-nullable DateTime, so callers cannot tell an absent date from a
		/// real one through this property. The value returned for an unset field comes from
		/// GetDateTime.
		/// </summary>
		public DateTime DataPagamentoServico
		{
			get { return this._DataPagamentoServico.GetDateTime(); }
			set { this._DataPagamentoServico.Value = value; }
		}

		public string TipoPessoa
		{
			get { return this._TipoPessoa.GetString(); }
			set { this._TipoPessoa.Value = value; }
		}

		public decimal AliquotaImposto
		{
			get { return this._AliquotaImposto.GetDecimal(); }
			set { this._AliquotaImposto.Value = value; }
		}

		public DateTime DataEmissaoNotaFiscalRecibo
		{
			get { return this._DataEmissaoNotaFiscalRecibo.GetDateTime(); }
			set { this._DataEmissaoNotaFiscalRecibo.Value = value; }
		}

		/// <summary>
		/// Backed by the only Boolean field, so this is the one property read through GetBool.
		/// </summary>
		public bool PrestadorCadastradoPrefeituraGoiania
		{
			get { return this._PrestadorCadastradoPrefeituraGoiania.GetBool(); }
			set { this._PrestadorCadastradoPrefeituraGoiania.Value = value; }
		}

		public string CodigoCidadeDoPrestadorServico
		{
			get { return this._CodigoCidadeDoPrestadorServico.GetString(); }
			set { this._CodigoCidadeDoPrestadorServico.Value = value; }
		}

		public decimal ValorBaseCalculoISS
		{
			get { return this._ValorBaseCalculoISS.GetDecimal(); }
			set { this._ValorBaseCalculoISS.Value = value; }
		}

		public decimal ValorNotaFiscal
		{
			get { return this._ValorNotaFiscal.GetDecimal(); }
			set { this._ValorNotaFiscal.Value = value; }
		}

		public int TipoRecolhimento
		{
			get { return this._TipoRecolhimento.GetInt32(); }
			set { this._TipoRecolhimento.Value = value; }
		}

		public string NumeroAIDFNotaFiscal
		{
			get { return this._NumeroAIDFNotaFiscal.GetString(); }
			set { this._NumeroAIDFNotaFiscal.Value = value; }
		}

		public int AnoAIDFNotaFiscal
		{
			get { return this._AnoAIDFNotaFiscal.GetInt32(); }
			set { this._AnoAIDFNotaFiscal.Value = value; }
		}

		public int TipoServicoDoPrestador
		{
			get { return this._TipoServicoDoPrestador.GetInt32(); }
			set { this._TipoServicoDoPrestador.Value = value; }
		}

		public string AtividadeBaseCalculoReduzida
		{
			get { return this._AtividadeBaseCalculoReduzida.GetString(); }
			set { this._AtividadeBaseCalculoReduzida.Value = value; }
		}

		public string Modelo
		{
			get { return this._Modelo.GetString(); }
			set { this._Modelo.Value = value; }
		}

		/// <summary>
		/// A string, unlike the Int32 NumeroNotaFiscalTerceiroPrestador, so values that are not
		/// pure numbers can be kept here.
		/// </summary>
		public string NumeroNF
		{
			get { return this._NumeroNF.GetString(); }
			set { this._NumeroNF.Value = value; }
		}

		public decimal ValorTributavel
		{
			get { return this._ValorTributavel.GetDecimal(); }
			set { this._ValorTributavel.Value = value; }
		}

		/// <summary>
		/// ValorDoc and ValorNotaFiscal are separate Decimal fields, so assigning one does not
		/// update the other.
		/// </summary>
		public decimal ValorDoc
		{
			get { return this._ValorDoc.GetDecimal(); }
			set { this._ValorDoc.Value = value; }
		}

		public decimal Aliquota
		{
			get { return this._Aliquota.GetDecimal(); }
			set { this._Aliquota.Value = value; }
		}

		public DateTime DataEmissao
		{
			get { return this._DataEmissao.GetDateTime(); }
			set { this._DataEmissao.Value = value; }
		}

		public DateTime DataPagamento
		{
			get { return this._DataPagamento.GetDateTime(); }
			set { this._DataPagamento.Value = value; }
		}

		/// <summary>
		/// Independent of CnpjCpfTerceiroPrestador: both are string fields declared with 14, and
		/// setting one doesn't fill the other.
		/// </summary>
		public string CNPJCPFTerceiro
		{
			get { return this._CNPJCPFTerceiro.GetString(); }
			set { this._CNPJCPFTerceiro.Value = value; }
		}

		public string RazaoSocial
		{
			get { return this._RazaoSocial.GetString(); }
			set { this._RazaoSocial.Value = value; }
		}

		public string InscricaoMunicipalPrestador
		{
			get { return this._InscricaoMunicipalPrestador.GetString(); }
			set { this._InscricaoMunicipalPrestador.Value = value; }
		}

		public string ImpostoRetido
		{
			get { return this._ImpostoRetido.GetString(); }
			set { this._ImpostoRetido.Value = value; }
		}

		public string CEP
		{
			get { return this._CEP.GetString(); }
			set { this._CEP.Value = value; }
		}

		public string Endereco
		{
			get { return this._Endereco.GetString(); }
			set { this._Endereco.Value = value; }
		}

		public string NumeroEndereco
		{
			get { return this._NumeroEndereco.GetString(); }
			set { this._NumeroEndereco.Value = value; }
		}

		public string Bairro
		{
			get { return this._Bairro.GetString(); }
			set { this._Bairro.Value = value; }
		}

		public string Cidade
		{
			get { return this._Cidade.GetString(); }
			set { this._Cidade.Value = value; }
		}

		public string Estado
		{
			get { return this._Estado.GetString(); }
			set { this._Estado.Value = value; }
		}

		public string CodigoArea
		{
			get { return this._CodigoArea.GetString(); }
			set { this._CodigoArea.Value = value; }
		}

		public string TributadoMunicipio
		{
			get { return this._TributadoMunicipio.GetString(); }
			set { this._TributadoMunicipio.Value = value; }
		}

		public string ItemLC
		{
			get { return this._ItemLC.GetString(); }
			set { this._ItemLC.Value = value; }
		}

		/// <summary>
		/// The last property; like the others, it touches only its own field and performs no
		/// conversion beyond GetString.
		/// </summary>
		public string UnidadeEconomica
		{
			get { return this._UnidadeEconomica.GetString(); }
			set { this._UnidadeEconomica.Value = value; }
		}

		/// <summary>
		/// Holds the table name passed to TableAdapter by the parameterless constructor. Because it
		/// is static readonly, it is fixed once initialized and shared by every instance.
		/// </summary>
		public struct Definition
		{
			public static readonly string TableName = "RegistroDetalheRelacaoServicosTomados";
		}

		/// <summary>
		/// These names are handed to each TableAdapterField as its first argument, and every entry
		/// equals its member name except IdRegistroHeaderIdentificacaoPrestadorServico. A new field
		/// needs entries here and in Description, or its initializer above won't compile.
		/// </summary>
		public struct FieldsName
		{
			public static readonly string ID = "ID";
			public static readonly string RESTApuracaoId = "RESTApuracaoId";
			/// <summary>
			/// The member name and the string differ here, so the property and the stored field
			/// name must be searched for separately.
			/// </summary>
			public static readonly string IdRegistroHeaderIdentificacaoPrestadorServico = "IdRegistroIdentificadorServico";
			public static readonly string DocEntry = "DocEntry";
			public static readonly string ObjType = "ObjType";
			public static readonly string IdentificadorTipoRegistro = "IdentificadorTipoRegistro";
			public static readonly string NumeroServico = "NumeroServico";
			public static readonly string InscricaoMunicipalTerceiroPrestador = "InscricaoMunicipalTerceiroPrestador";
			public static readonly string NomeTerceiroPrestador = "NomeTerceiroPrestador";
			public static readonly string CnpjCpfTerceiroPrestador = "CnpjCpfTerceiroPrestador";
			public static readonly string NumeroNotaFiscalTerceiroPrestador = "NumeroNotaFiscalTerceiroPrestador";
			public static readonly string NumeroReciboTerceiroPrestador = "NumeroReciboTerceiroPrestador";
			public static readonly string DataPagamentoServico = "DataPagamentoServico";
			public static readonly string TipoPessoa = "TipoPessoa";
			public static readonly string AliquotaImposto = "AliquotaImposto";
			public static readonly string DataEmissaoNotaFiscalRecibo = "DataEmissaoNotaFiscalRecibo";
			public static readonly string PrestadorCadastradoPrefeituraGoiania = "PrestadorCadastradoPrefeituraGoiania";
			public static readonly string CodigoCidadeDoPrestadorServico = "CodigoCidadeDoPrestadorServico";
			public static readonly string ValorBaseCalculoISS = "ValorBaseCalculoISS";
			public static readonly string ValorNotaFiscal = "ValorNotaFiscal";
			public static readonly string TipoRecolhimento = "TipoRecolhimento";
			public static readonly string NumeroAIDFNotaFiscal = "NumeroAIDFNotaFiscal";
			public static readonly string AnoAIDFNotaFiscal = "AnoAIDFNotaFiscal";
			public static readonly string TipoServicoDoPrestador = "TipoServicoDoPrestador";
			public static readonly string AtividadeBaseCalculoReduzida = "AtividadeBaseCalculoReduzida";
			public static readonly string Modelo = "Modelo";
			public static readonly string NumeroNF = "NumeroNF";
			public static readonly string ValorTributavel = "ValorTributavel";
			public static readonly string ValorDoc = "ValorDoc";
			public static readonly string Aliquota = "Aliquota";
			public static readonly string DataEmissao = "DataEmissao";
			public static readonly string DataPagamento = "DataPagamento";
			public static readonly string CNPJCPFTerceiro = "CNPJCPFTerceiro";
			public static readonly string RazaoSocial = "RazaoSocial";
			public static readonly string InscricaoMunicipalPrestador = "InscricaoMunicipalPrestador";
			public static readonly string ImpostoRetido = "ImpostoRetido";
			public static readonly string CEP = "CEP";
			public static readonly string Endereco = "Endereco";
			public static readonly string NumeroEndereco = "NumeroEndereco";
			public static readonly string Bairro = "Bairro";
			public static readonly string Cidade = "Cidade";
			public static readonly string Estado = "Estado";
			public static readonly string CodigoArea = "CodigoArea";
			public static readonly string TributadoMunicipio = "TributadoMunicipio";
			public static readonly string ItemLC = "ItemLC";
			public static readonly string UnidadeEconomica = "UnidadeEconomica";
		}

		/// <summary>
		/// Portuguese labels passed as the second argument to each TableAdapterField. Editing a
		/// label leaves the FieldsName value, and so the stored field name, unchanged.
		/// </summary>
		public struct Description
		{
			public static readonly string ID = "ID";
			public static readonly string RESTApuracaoId = "Nº Apuração";
			public static readonly string IdRegistroHeaderIdentificacaoPrestadorServico = "Nº Identificação Tomador";
			public static readonly string DocEntry = "Nº Documento";
			public static readonly string ObjType = "ObjType";
			public static readonly string IdentificadorTipoRegistro = "Identificador Tipo Registro";
			public static readonly string NumeroServico = "Numero Servico";
			public static readonly string InscricaoMunicipalTerceiroPrestador = "Inscrição Municipal Terceiro Prestador";
			public static readonly string NomeTerceiroPrestador = "Nome Terceiro Prestador";
			public static readonly string CnpjCpfTerceiroPrestador = "CNPJ/CPF Terceiro Prestador";
			public static readonly string NumeroNotaFiscalTerceiroPrestador = "Número Nota Fiscal Terceiro Prestador";
			public static readonly string NumeroReciboTerceiroPrestador = "Número Recibo Terceiro Prestador";
			public static readonly string DataPagamentoServico = "Data Pagamento Serviço";
			public static readonly string TipoPessoa = "Tipo Pessoa";
			public static readonly string AliquotaImposto = "Alíquota Imposto";
			public static readonly string DataEmissaoNotaFiscalRecibo = "Data Emissão Nota Fiscal Recibo";
			public static readonly string PrestadorCadastradoPrefeituraGoiania = "Prestador Cadastrado Prefeitura Goiânia";
			public static readonly string CodigoCidadeDoPrestadorServico = "Código Cidade Prestador Serviço";
			public static readonly string ValorBaseCalculoISS = "Valor Base Cálculo ISS";
			public static readonly string ValorNotaFiscal = "Valor Nota Fiscal";
			public static readonly string TipoRecolhimento = "Tipo Recolhimento";
			public static readonly string NumeroAIDFNotaFiscal = "Número AIDF Nota Fiscal";
			public static readonly string AnoAIDFNotaFiscal = "Ano AIDF Nota Fiscal";
			public static readonly string TipoServicoDoPrestador = "Tipo Serviço Do Prestador";
			public static readonly string AtividadeBaseCalculoReduzida = "Atividade Base Cálculo Reduzida";
			/// <summary>
			/// The labels are plain strings kept exactly as written, so any spacing or punctuation
			/// in them reaches TableAdapterField as is.
			/// </summary>
			public static readonly string Modelo = "Modelo NFS-e ";
			public static readonly string NumeroNF = "Número NF";
			public static readonly string ValorTributavel = "Valor Tributável";
			public static readonly string ValorDoc = "Valor do Documento";
			public static readonly string Aliquota = "Alíquota ISS";
			public static readonly string DataEmissao = "Data de Emissão";
			public static readonly string DataPagamento = "Data de Pagamento";
			public static readonly string CNPJCPFTerceiro = "CPF/CNPJ";
			public static readonly string RazaoSocial = "Razão Social";
			public static readonly string InscricaoMunicipalPrestador = "Inscrição Municipal Prestador";
			public static readonly string ImpostoRetido = "Imposto Retido ISS";
			public static readonly string CEP = "CEP";
			public static readonly string Endereco = "Endereço";
			public static readonly string NumeroEndereco = "Número Endereço";
			public static readonly string Bairro = "Bairro";
			public static readonly string Cidade = "Cidade / Município";
			public static readonly string Estado = "Estado UF";
			public static readonly string CodigoArea = "Código de Área DDD";
			public static readonly string TributadoMunicipio = "Tributado no Município";
			public static readonly string ItemLC = "Item LC 116";
			public static readonly string UnidadeEconomica = "Unidade Econômica";
		}
	}
}
