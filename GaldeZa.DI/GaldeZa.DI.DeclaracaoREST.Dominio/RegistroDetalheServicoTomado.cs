/*
 * Maps one row of the RegistroDetalheServicoTomado table onto typed C# properties, built on the
 * TableAdapter base class, which receives the table name when the object is constructed. Each
 * public property reads and writes a private TableAdapterField. Each field is built from a
 * FieldsName string, a FieldsDescription string, and either a DbType or a number, so one column is
 * spread over four places that must be kept in step. The constructor attaches one validation
 * handler to the base class's before-add and before-update events. That handler throws an
 * ArgumentException when the apuração ID is 0 or the record type identifier is null or empty. The
 * copy constructor runs the default constructor first, so a copy gets the same handlers, and only
 * then passes the source to CopyBy.
 */
namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
    using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.Data;using Obberel.DI;using System.Collections.Specialized;using System.ComponentModel;using System.Drawing;
    /// <summary>
    /// One instance holds the field values of one record. Beyond the typed properties, its only
    /// behaviour is the two-rule check run before add and update.
    /// </summary>
    public class RegistroDetalheServicoTomado : TableAdapter
    {
        #region Constructors ==================================
        /// <summary>
        /// Passes Definition.TableName and a false flag to the base constructor; the flag is
        /// interpreted inside TableAdapter. The event handlers are attached here, so every
        /// construction path that reaches this constructor, including the copy constructor, ends up
        /// validating.
        /// </summary>
        public RegistroDetalheServicoTomado() : base(Definition.TableName, false)
        {
            // Add and update share one handler, so a rule added to ValidarCampos applies to both
            // at once. Attaching the same handler to the same event a second time would make it
            // run twice per raise.
            OnBeforeAdd        += ValidarDados;
            OnBeforeUpdate        += ValidarDados;
        }
        /// <summary>
        /// Chains to this() so the validation handlers are attached before any data is copied.
        /// Without that chain, a copied record would skip ValidarCampos on add and update.
        /// </summary>
        public RegistroDetalheServicoTomado(RegistroDetalheServicoTomado registro) : this()
        {
            // CopyBy is inherited from TableAdapter; this constructor adds nothing beyond the
            // handlers and passes registro on unchanged, null included.
            CopyBy(registro);
        }
        #endregion =============================================
        #region Events =========================================
        /// <summary>
        /// Adapts the event signature to ValidarCampos. Sender and e are ignored, so the check
        /// reads only this instance's own properties, and any exception thrown goes out through the
        /// event raise.
        /// </summary>
        void ValidarDados(object sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }
        #endregion =============================================
        #region Methods ========================================
        /// <summary>
        /// Being public, it can also be called directly before an add or update. It returns
        /// nothing, reports failure only by throwing ArgumentException, and stops at the first rule
        /// that fails.
        /// </summary>
        public void ValidarCampos()
        {
            // Zero counts as not informed; any other value passes, negative numbers included.
            // Example: RESTNovoLayoutApuracaoId = 0 with IdentificadorTipoRegistro = "X" throws
            // the [Apuração] message. When both values are missing, only this message appears,
            // because the second check is never reached.
            if (RESTNovoLayoutApuracaoId == 0)
            {
                throw new ArgumentException(@"Necessário informar a [Apuração]");
            }
            // IsNullOrEmpty accepts a value made only of spaces: " " passes, while "" and null
            // throw. Example: RESTNovoLayoutApuracaoId = 7 with IdentificadorTipoRegistro = ""
            // passes the first check and throws the [Tipo de Registro] message.
            if (string.IsNullOrEmpty(IdentificadorTipoRegistro))
            {
                throw new ArgumentException(@"Necessário informar o [Tipo de Registro]");
            }
        }
        #endregion =============================================
        #region Variables ======================================
      
        /// <summary>
        /// Only the ID field passes extra arguments after DbType.Int32 (11, 0, true, true). What
        /// they mean is defined by TableAdapterField.
        /// </summary>
        private TableAdapterField _ID                                        = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Each field pairs the FieldsName and FieldsDescription entries that share its member
        /// name. Adding a column therefore takes one entry in each struct, one field here and one
        /// property below.
        /// </summary>
        private TableAdapterField _RESTNovoLayoutApuracaoId                                  = new TableAdapterField(FieldsName.RESTNovoLayoutApuracaoId, FieldsDescription.RESTNovoLayoutApuracaoId, DbType.Int32);
        /// <summary>
        /// The name string behind this field is IdIdentificadorPrestadorServico, not the member
        /// name; see the matching FieldsName entry.
        /// </summary>
        private TableAdapterField _IdRegistroHeaderIdentificacaoPrestadorServico                                      = new TableAdapterField(FieldsName.IdRegistroHeaderIdentificacaoPrestadorServico, FieldsDescription.IdRegistroHeaderIdentificacaoPrestadorServico, DbType.Int32);
        private TableAdapterField _DocEntry                                  = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField _ObjType                                   = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        /// <summary>
        /// String columns use the overload that takes a number in place of a DbType, and their
        /// properties read them with GetString. Here the number is 1. ValidarCampos checks this
        /// value only for null or empty, never for length.
        /// </summary>
        private TableAdapterField _IdentificadorTipoRegistro                 = new TableAdapterField(FieldsName.IdentificadorTipoRegistro, FieldsDescription.IdentificadorTipoRegistro, 1);
        private TableAdapterField _NumeroServico = new TableAdapterField(FieldsName.NumeroServico, FieldsDescription.NumeroServico, DbType.Int32);
        private TableAdapterField _InscricaoMunicipalTerceiroPrestador = new TableAdapterField(FieldsName.InscricaoMunicipalTerceiroPrestador, FieldsDescription.InscricaoMunicipalTerceiroPrestador, 12);
        private TableAdapterField _NomeTerceiroPrestador = new TableAdapterField(FieldsName.NomeTerceiroPrestador, FieldsDescription.NomeTerceiroPrestador, 50);
        private TableAdapterField _CnpjCpfTerceiroPrestador = new TableAdapterField(FieldsName.CnpjCpfTerceiroPrestador, FieldsDescription.CnpjCpfTerceiroPrestador, 14);
        private TableAdapterField _NumeroNotaFiscalTerceiroPrestador = new TableAdapterField(FieldsName.NumeroNotaFiscalTerceiroPrestador, FieldsDescription.NumeroNotaFiscalTerceiroPrestador, DbType.Int32);
        private TableAdapterField _NumeroReciboTerceiroPrestador = new TableAdapterField(FieldsName.NumeroReciboTerceiroPrestador, FieldsDescription.NumeroReciboTerceiroPrestador, DbType.Int32);
        private TableAdapterField _DataPagamentoServico = new TableAdapterField(FieldsName.DataPagamentoServico, FieldsDescription.DataPagamentoServico, DbType.DateTime);
        /// <summary>
        /// TipoPessoa is also built with the number 1 and exposed as a string, so it holds text
        /// rather than a code of a numeric type.
        /// </summary>
        private TableAdapterField _TipoPessoa = new TableAdapterField(FieldsName.TipoPessoa, FieldsDescription.TipoPessoa, 1);
        private TableAdapterField _AliquotaImposto = new TableAdapterField(FieldsName.AliquotaImposto, FieldsDescription.AliquotaImposto, DbType.Decimal);
        private TableAdapterField _DataEmissaoNotaFiscalRecibo = new TableAdapterField(FieldsName.DataEmissaoNotaFiscalRecibo, FieldsDescription.DataEmissaoNotaFiscalRecibo, DbType.DateTime);
        /// <summary>
        /// This is the only DbType.Boolean field in the class, and the only property that reads
        /// through GetBool.
        /// </summary>
        private TableAdapterField _PrestadorCadastradoPrefeituraGoiania = new TableAdapterField(FieldsName.PrestadorCadastradoPrefeituraGoiania, FieldsDescription.PrestadorCadastradoPrefeituraGoiania, DbType.Boolean);
        /// <summary>
        /// The city code is built with the number 6 and kept as a string, not an Int32.
        /// </summary>
        private TableAdapterField _CodigoCidadeDoPrestadorServico = new TableAdapterField(FieldsName.CodigoCidadeDoPrestadorServico, FieldsDescription.CodigoCidadeDoPrestadorServico, 6);
        private TableAdapterField _ValorBaseCalculoISS = new TableAdapterField(FieldsName.ValorBaseCalculoISS, FieldsDescription.ValorBaseCalculoISS, DbType.Decimal);
        private TableAdapterField _ValorNotaFiscal = new TableAdapterField(FieldsName.ValorNotaFiscal, FieldsDescription.ValorNotaFiscal, DbType.Decimal);
        private TableAdapterField _TipoRecolhimento = new TableAdapterField(FieldsName.TipoRecolhimento, FieldsDescription.TipoRecolhimento, DbType.Int32);
        private TableAdapterField _NumeroAIDFNotaFiscal = new TableAdapterField(FieldsName.NumeroAIDFNotaFiscal, FieldsDescription.NumeroAIDFNotaFiscal, 7);
        private TableAdapterField _AnoAIDFNotaFiscal = new TableAdapterField(FieldsName.AnoAIDFNotaFiscal, FieldsDescription.AnoAIDFNotaFiscal, DbType.Int32);
        private TableAdapterField _TipoServicoDoPrestador = new TableAdapterField(FieldsName.TipoServicoDoPrestador, FieldsDescription.TipoServicoDoPrestador, DbType.Int32);
        private TableAdapterField _AtividadeBaseCalculoReduzida = new TableAdapterField(FieldsName.AtividadeBaseCalculoReduzida, FieldsDescription.AtividadeBaseCalculoReduzida, 2);
        /// <summary>
        /// From here to the end, a second group of columns follows. Several sit beside earlier
        /// columns with similar meaning, such as NumeroNF beside NumeroNotaFiscalTerceiroPrestador
        /// and CNPJCPFTerceiro beside CnpjCpfTerceiroPrestador. They are independent fields, so
        /// setting one leaves the other unchanged.
        /// </summary>
        private TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);
        /// <summary>
        /// NumeroNF is a string built with the number 50, while NumeroNotaFiscalTerceiroPrestador
        /// is DbType.Int32. Values that are not purely numeric can therefore only go here.
        /// </summary>
        private TableAdapterField _NumeroNF = new TableAdapterField(FieldsName.NumeroNF, FieldsDescription.NumeroNF, 50);
        private TableAdapterField _ValorTributavel = new TableAdapterField(FieldsName.ValorTributavel, FieldsDescription.ValorTributavel, DbType.Decimal);
        private TableAdapterField _ValorDoc = new TableAdapterField(FieldsName.ValorDoc, FieldsDescription.ValorDoc, DbType.Decimal);
        /// <summary>
        /// Aliquota and AliquotaImposto are two separate decimal fields; FieldsDescription labels
        /// this one Alíquota ISS and the other Alíquota Imposto.
        /// </summary>
        private TableAdapterField _Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, DbType.Decimal);
        private TableAdapterField _DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        private TableAdapterField _DataPagamento = new TableAdapterField(FieldsName.DataPagamento, FieldsDescription.DataPagamento, DbType.DateTime);
        private TableAdapterField _CNPJCPFTerceiro = new TableAdapterField(FieldsName.CNPJCPFTerceiro, FieldsDescription.CNPJCPFTerceiro, 14);
        private TableAdapterField _RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 150);
        private TableAdapterField _InscricaoMunicipalPrestador = new TableAdapterField(FieldsName.InscricaoMunicipalPrestador, FieldsDescription.InscricaoMunicipalPrestador, 50);
        /// <summary>
        /// ImpostoRetido is built with the number 1 and exposed as a string, not as a bool like
        /// PrestadorCadastradoPrefeituraGoiania.
        /// </summary>
        private TableAdapterField _ImpostoRetido = new TableAdapterField(FieldsName.ImpostoRetido, FieldsDescription.ImpostoRetido, 1);
        private TableAdapterField _CEP = new TableAdapterField(FieldsName.CEP, FieldsDescription.CEP, 10);
        private TableAdapterField _Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 150);
        private TableAdapterField _NumeroEndereco = new TableAdapterField(FieldsName.NumeroEndereco, FieldsDescription.NumeroEndereco, 10);
        private TableAdapterField _Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 60);
        private TableAdapterField _Cidade = new TableAdapterField(FieldsName.Cidade, FieldsDescription.Cidade, 60);
        private TableAdapterField _Estado = new TableAdapterField(FieldsName.Estado, FieldsDescription.Estado, 2);
        private TableAdapterField _CodigoArea = new TableAdapterField(FieldsName.CodigoArea, FieldsDescription.CodigoArea, 2);
        private TableAdapterField _TributadoMunicipio = new TableAdapterField(FieldsName.TributadoMunicipio, FieldsDescription.TributadoMunicipio, 1);
        private TableAdapterField _ItemLC = new TableAdapterField(FieldsName.ItemLC, FieldsDescription.ItemLC, 10);
        /// <summary>
        /// UnidadeEconomica is the last field. Like IdentificadorTipoRegistro, TipoPessoa,
        /// ImpostoRetido and TributadoMunicipio, it uses the number 1 and a string property.
        /// </summary>
        private TableAdapterField _UnidadeEconomica = new TableAdapterField(FieldsName.UnidadeEconomica, FieldsDescription.UnidadeEconomica, 1);
        #endregion =============================================
        #region Properties =====================================
       
        /// <summary>
        /// Every property below is a plain pass-through. The getter converts through the field's
        /// typed Get method, and the setter assigns the given value to Value. No property trims,
        /// validates or range-checks input; the two rules in ValidarCampos run only on add, on
        /// update, or on a direct call.
        /// </summary>
        public Int32 ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }
        /// <summary>
        /// ValidarCampos reads this property. Leaving it at 0 makes add and update throw the
        /// [Apuração] message.
        /// </summary>
        public Int32 RESTNovoLayoutApuracaoId
        {
            get { return _RESTNovoLayoutApuracaoId.GetInt32(); }
            set { _RESTNovoLayoutApuracaoId.Value = value; }
        }
        /// <summary>
        /// The property name differs from its stored name, IdIdentificadorPrestadorServico. Code
        /// that builds column text by hand must use the FieldsName value, not the property name.
        /// </summary>
        public Int32 IdRegistroHeaderIdentificacaoPrestadorServico
        {
            get { return _IdRegistroHeaderIdentificacaoPrestadorServico.GetInt32(); }
            set { _IdRegistroHeaderIdentificacaoPrestadorServico.Value = value; }
        }
        public Int32 DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }
        public Int32 ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }
        /// <summary>
        /// Also read by ValidarCampos: null or "" makes add and update throw, while any other
        /// string is accepted as it stands.
        /// </summary>
        public string IdentificadorTipoRegistro
        {
            get { return _IdentificadorTipoRegistro.GetString(); }
            set { _IdentificadorTipoRegistro.Value = value; }
        }
        public Int32 NumeroServico
        {
            get { return _NumeroServico.GetInt32(); }
            set { _NumeroServico.Value = value; }
        }
        public string InscricaoMunicipalTerceiroPrestador
        {
            get { return _InscricaoMunicipalTerceiroPrestador.GetString(); }
            set { _InscricaoMunicipalTerceiroPrestador.Value = value; }
        }
        public string NomeTerceiroPrestador
        {
            get { return _NomeTerceiroPrestador.GetString(); }
            set { _NomeTerceiroPrestador.Value = value; }
        }
        public string CnpjCpfTerceiroPrestador
        {
            get { return _CnpjCpfTerceiroPrestador.GetString(); }
            set { _CnpjCpfTerceiroPrestador.Value = value; }
        }
        public Int32 NumeroNotaFiscalTerceiroPrestador
        {
            get { return _NumeroNotaFiscalTerceiroPrestador.GetInt32(); }
            set { _NumeroNotaFiscalTerceiroPrestador.Value = value; }
        }
        public Int32 NumeroReciboTerceiroPrestador
        {
            get { return _NumeroReciboTerceiroPrestador.GetInt32(); }
            set { _NumeroReciboTerceiroPrestador.Value = value; }
        }
        /// <summary>
        /// The return type is the non-nullable DateTime, so this property cannot report a missing
        /// date as null. The same holds for the other DateTime properties below.
        /// </summary>
        public DateTime DataPagamentoServico
        {
            get { return _DataPagamentoServico.GetDateTime(); }
            set { _DataPagamentoServico.Value = value; }
        }
        public string TipoPessoa
        {
            get { return _TipoPessoa.GetString(); }
            set { _TipoPessoa.Value = value; }
        }
        /// <summary>
        /// Decimal properties return a non-nullable decimal, so callers cannot tell an unset value
        /// from zero through the property alone.
        /// </summary>
        public decimal AliquotaImposto
        {
            get { return _AliquotaImposto.GetDecimal(); }
            set { _AliquotaImposto.Value = value; }
        }
        public DateTime DataEmissaoNotaFiscalRecibo
        {
            get { return _DataEmissaoNotaFiscalRecibo.GetDateTime(); }
            set { _DataEmissaoNotaFiscalRecibo.Value = value; }
        }
        /// <summary>
        /// Reads the single Boolean field through GetBool; assigning true or false stores that
        /// value in Value.
        /// </summary>
        public bool PrestadorCadastradoPrefeituraGoiania
        {
            get { return _PrestadorCadastradoPrefeituraGoiania.GetBool(); }
            set { _PrestadorCadastradoPrefeituraGoiania.Value = value; }
        }
        /// <summary>
        /// Kept as a string, so a code with leading zeros keeps them exactly as assigned.
        /// </summary>
        public string CodigoCidadeDoPrestadorServico
        {
            get { return _CodigoCidadeDoPrestadorServico.GetString(); }
            set { _CodigoCidadeDoPrestadorServico.Value = value; }
        }
        public decimal ValorBaseCalculoISS
        {
            get { return _ValorBaseCalculoISS.GetDecimal(); }
            set { _ValorBaseCalculoISS.Value = value; }
        }
        public decimal ValorNotaFiscal
        {
            get { return _ValorNotaFiscal.GetDecimal(); }
            set { _ValorNotaFiscal.Value = value; }
        }
        public Int32 TipoRecolhimento
        {
            get { return _TipoRecolhimento.GetInt32(); }
            set { _TipoRecolhimento.Value = value; }
        }
        /// <summary>
        /// The AIDF number is a string field built with the number 7, while the matching year below
        /// is an Int32.
        /// </summary>
        public string NumeroAIDFNotaFiscal
        {
            get { return _NumeroAIDFNotaFiscal.GetString(); }
            set { _NumeroAIDFNotaFiscal.Value = value; }
        }
        public Int32 AnoAIDFNotaFiscal
        {
            get { return _AnoAIDFNotaFiscal.GetInt32(); }
            set { _AnoAIDFNotaFiscal.Value = value; }
        }
        public Int32 TipoServicoDoPrestador
        {
            get { return _TipoServicoDoPrestador.GetInt32(); }
            set { _TipoServicoDoPrestador.Value = value; }
        }
        public string AtividadeBaseCalculoReduzida
        {
            get { return _AtividadeBaseCalculoReduzida.GetString(); }
            set { _AtividadeBaseCalculoReduzida.Value = value; }
        }
        public string Modelo
        {
            get { return _Modelo.GetString(); }
            set { _Modelo.Value = value; }
        }
        public string NumeroNF
        {
            get { return _NumeroNF.GetString(); }
            set { _NumeroNF.Value = value; }
        }
        public decimal ValorTributavel
        {
            get { return _ValorTributavel.GetDecimal(); }
            set { _ValorTributavel.Value = value; }
        }
        public decimal ValorDoc
        {
            get { return _ValorDoc.GetDecimal(); }
            set { _ValorDoc.Value = value; }
        }
        public decimal Aliquota
        {
            get { return _Aliquota.GetDecimal(); }
            set { _Aliquota.Value = value; }
        }
        public DateTime DataEmissao
        {
            get { return _DataEmissao.GetDateTime(); }
            set { _DataEmissao.Value = value; }
        }
        public DateTime DataPagamento
        {
            get { return _DataPagamento.GetDateTime(); }
            set { _DataPagamento.Value = value; }
        }
        /// <summary>
        /// CNPJCPFTerceiro and CnpjCpfTerceiroPrestador are distinct properties over distinct
        /// fields, both built with the number 14. Copying a value from one to the other has to be
        /// done explicitly.
        /// </summary>
        public string CNPJCPFTerceiro
        {
            get { return _CNPJCPFTerceiro.GetString(); }
            set { _CNPJCPFTerceiro.Value = value; }
        }
        public string RazaoSocial
        {
            get { return _RazaoSocial.GetString(); }
            set { _RazaoSocial.Value = value; }
        }
        public string InscricaoMunicipalPrestador
        {
            get { return _InscricaoMunicipalPrestador.GetString(); }
            set { _InscricaoMunicipalPrestador.Value = value; }
        }
        /// <summary>
        /// Exposed as text, so code reading ImpostoRetido compares strings rather than testing a
        /// bool.
        /// </summary>
        public string ImpostoRetido
        {
            get { return _ImpostoRetido.GetString(); }
            set { _ImpostoRetido.Value = value; }
        }
        public string CEP
        {
            get { return _CEP.GetString(); }
            set { _CEP.Value = value; }
        }
        public string Endereco
        {
            get { return _Endereco.GetString(); }
            set { _Endereco.Value = value; }
        }
        public string NumeroEndereco
        {
            get { return _NumeroEndereco.GetString(); }
            set { _NumeroEndereco.Value = value; }
        }
        public string Bairro
        {
            get { return _Bairro.GetString(); }
            set { _Bairro.Value = value; }
        }
        public string Cidade
        {
            get { return _Cidade.GetString(); }
            set { _Cidade.Value = value; }
        }
        /// <summary>
        /// Estado is built with the number 2, as is CodigoArea below.
        /// </summary>
        public string Estado
        {
            get { return _Estado.GetString(); }
            set { _Estado.Value = value; }
        }
        public string CodigoArea
        {
            get { return _CodigoArea.GetString(); }
            set { _CodigoArea.Value = value; }
        }
        public string TributadoMunicipio
        {
            get { return _TributadoMunicipio.GetString(); }
            set { _TributadoMunicipio.Value = value; }
        }
        public string ItemLC
        {
            get { return _ItemLC.GetString(); }
            set { _ItemLC.Value = value; }
        }
        public string UnidadeEconomica
        {
            get { return _UnidadeEconomica.GetString(); }
            set { _UnidadeEconomica.Value = value; }
        }
        #endregion =============================================
        #region Structs ========================================
        /// <summary>
        /// The nested structs hold only static readonly strings and work as named groups. An
        /// instance of one carries no data. Being readonly rather than const, the values are set
        /// once when the type is initialized and can't be used where a compile-time constant is
        /// required.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor, so every instance of this class targets this one
            /// table name.
            /// </summary>
            public static readonly string TableName = "RegistroDetalheServicoTomado";
        }
        /// <summary>
        /// These are the names each TableAdapterField is built with. Every entry but one equals its
        /// member name exactly.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string RESTNovoLayoutApuracaoId = "RESTNovoLayoutApuracaoId";
            /// <summary>
            /// The exception: the member is IdRegistroHeaderIdentificacaoPrestadorServico, but its
            /// text is IdIdentificadorPrestadorServico. Renaming the member leaves the stored name
            /// unchanged, while editing this string changes the name the field is constructed with.
            /// </summary>
            public static readonly string IdRegistroHeaderIdentificacaoPrestadorServico = "IdIdentificadorPrestadorServico";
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
        /// Human-readable labels in Portuguese, passed as the second argument of each field. Member
        /// order here differs from FieldsName, with the identification entry ahead of the apuração
        /// entry. Order has no effect, because each field refers to its label by member name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string IdRegistroHeaderIdentificacaoPrestadorServico = "Nº Identificação";
            public static readonly string RESTNovoLayoutApuracaoId = "Nº Apuração";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Objeto";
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
            /// Some labels add context the member name lacks: Modelo reads Modelo NFS-e, and
            /// Aliquota reads Alíquota ISS.
            /// </summary>
            public static readonly string Modelo = "Modelo NFS-e";
            public static readonly string NumeroNF = "Número NF";
            public static readonly string ValorTributavel = "Valor Tributável";
            public static readonly string ValorDoc = "Valor do Documento";
            public static readonly string Aliquota = "Alíquota ISS";
            public static readonly string DataEmissao = "Data de Emissão";
            public static readonly string DataPagamento = "Data de Pagamento";
            /// <summary>
            /// CNPJCPFTerceiro is labelled only CPF/CNPJ, while CnpjCpfTerceiroPrestador carries
            /// the longer CNPJ/CPF Terceiro Prestador. The short label is the one to search for
            /// when tracing this column by its description.
            /// </summary>
            public static readonly string CNPJCPFTerceiro = "CPF/CNPJ";
            public static readonly string RazaoSocial = "Razão Social";
            public static readonly string InscricaoMunicipalPrestador = "Inscrição Municipal Prestador";
            public static readonly string ImpostoRetido = "Imposto Retido ISS";
            public static readonly string CEP = "CEP";
            public static readonly string Endereco = "Endereço";
            public static readonly string NumeroEndereco = "Número Endereço";
            public static readonly string Bairro = "Bairro";
            public static readonly string Cidade = "Cidade / Município";
            /// <summary>
            /// The Estado label and the ItemLC label below both end in a space. The strings are
            /// kept exactly as written, so anything that displays or compares them sees that
            /// trailing space.
            /// </summary>
            public static readonly string Estado = "Estado UF ";
            public static readonly string CodigoArea = "Código de Área DDD";
            public static readonly string TributadoMunicipio = "Tributado no Município";
            public static readonly string ItemLC = "Item LC 116 ";
            public static readonly string UnidadeEconomica = "Unidade Econômica";
        }
        #endregion =============================================
    }
}
