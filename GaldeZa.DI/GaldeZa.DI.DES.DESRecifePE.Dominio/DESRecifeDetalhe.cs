/*
 * Maps one row of the DESRecifeDetalhe table onto typed properties. The row covers the RPS itself,
 * its tomador, where the service was performed, tax rates and amounts, and the series and number
 * of a substituted RPS. Each column is a private TableAdapterField built from a FieldsName column
 * name and a FieldsDescription label. Its public property reads through that field's typed getter
 * and writes by assigning the field's Value. The Definition struct supplies the table name that
 * the constructor hands to the TableAdapter base. Only two properties are nullable and test IsNull
 * before reading; every other one calls its getter directly.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.DES.DESRecifePE.Dominio
{
    /// <summary>
    /// Adding a column here takes four pieces kept in step by name: a private field, a FieldsName
    /// entry, a FieldsDescription entry and a public property that reads and writes that field.
    /// </summary>
    public class DESRecifeDetalhe : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with seven arguments: after DbType.Int32 it also gets 11, 0,
        /// true and true. Every other field takes just the column name, the label and either a
        /// DbType or a single number.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Int32, DateTime and Decimal columns such as this one pass only the DbType, with no
        /// number after it.
        /// </summary>
        private readonly TableAdapterField _DESRecifeEscrituracaoId = new TableAdapterField(FieldsName.DESRecifeEscrituracaoId, FieldsDescription.DESRecifeEscrituracaoId, DbType.Int32);
        private readonly TableAdapterField _TipoDoRPS = new TableAdapterField(FieldsName.TipoDoRPS, FieldsDescription.TipoDoRPS, DbType.Int32);
        /// <summary>
        /// Text columns pass a number in place of a DbType. SerieDoRPS gets 5, the same as
        /// SerieRPSSubstituido, so a substituted series is declared exactly like the original one.
        /// </summary>
        private readonly TableAdapterField _SerieDoRPS = new TableAdapterField(FieldsName.SerieDoRPS, FieldsDescription.SerieDoRPS, 5);
        private readonly TableAdapterField _NumeroDoRPS = new TableAdapterField(FieldsName.NumeroDoRPS, FieldsDescription.NumeroDoRPS, DbType.Int32);
        private readonly TableAdapterField _DataDeEmissaoDoRPS = new TableAdapterField(FieldsName.DataDeEmissaoDoRPS, FieldsDescription.DataDeEmissaoDoRPS, DbType.DateTime);
        private readonly TableAdapterField _StatusDoRPS = new TableAdapterField(FieldsName.StatusDoRPS, FieldsDescription.StatusDoRPS, DbType.Int32);
        /// <summary>
        /// The identification of the tomador's document is held as Int32. The document itself, in
        /// the next field, is text with 14, which matches the fourteen characters of
        /// ConstantesDESRecife.CPF_CNPJ_VAZIO.
        /// </summary>
        private readonly TableAdapterField _IdentificacaoCpfCnpjTomador = new TableAdapterField(FieldsName.IdentificacaoCpfCnpjTomador, FieldsDescription.IdentificacaoCpfCnpjTomador, DbType.Int32);
        private readonly TableAdapterField _CpfCnpjTomador = new TableAdapterField(FieldsName.CpfCnpjTomador, FieldsDescription.CpfCnpjTomador, 14);
        private readonly TableAdapterField _InscricaoMunicipalTomador = new TableAdapterField(FieldsName.InscricaoMunicipalTomador, FieldsDescription.InscricaoMunicipalTomador, 30);
        private readonly TableAdapterField _InscricaoEstadualTomador = new TableAdapterField(FieldsName.InscricaoEstadualTomador, FieldsDescription.InscricaoEstadualTomador, 30);
        /// <summary>
        /// NomeRazaoSocialTomador is given 115. The address fields that follow each get their own
        /// number, from 3 for the address type up to 125 for the address line.
        /// </summary>
        private readonly TableAdapterField _NomeRazaoSocialTomador = new TableAdapterField(FieldsName.NomeRazaoSocialTomador, FieldsDescription.NomeRazaoSocialTomador, 115);
        private readonly TableAdapterField _TipoEnderecoTomador = new TableAdapterField(FieldsName.TipoEnderecoTomador, FieldsDescription.TipoEnderecoTomador, 3);
        private readonly TableAdapterField _EnderecoTomador = new TableAdapterField(FieldsName.EnderecoTomador, FieldsDescription.EnderecoTomador, 125);
        private readonly TableAdapterField _NumeroEnderecoTomador = new TableAdapterField(FieldsName.NumeroEnderecoTomador, FieldsDescription.NumeroEnderecoTomador, 10);
        private readonly TableAdapterField _ComplementoEnderecoTomador = new TableAdapterField(FieldsName.ComplementoEnderecoTomador, FieldsDescription.ComplementoEnderecoTomador, 60);
        private readonly TableAdapterField _BairroDoTomador = new TableAdapterField(FieldsName.BairroDoTomador, FieldsDescription.BairroDoTomador, 72);
        private readonly TableAdapterField _CidadeDoTomador = new TableAdapterField(FieldsName.CidadeDoTomador, FieldsDescription.CidadeDoTomador, 50);
        /// <summary>
        /// Both UF columns take 2, the same number of characters as ConstantesDESRecife.ESTADO_PE.
        /// </summary>
        private readonly TableAdapterField _UFDoTomador = new TableAdapterField(FieldsName.UFDoTomador, FieldsDescription.UFDoTomador, 2);
        private readonly TableAdapterField _CEPDoTomador = new TableAdapterField(FieldsName.CEPDoTomador, FieldsDescription.CEPDoTomador, 10);
        /// <summary>
        /// The telephone is kept as text with 11 rather than as a number, so any leading zeros stay
        /// as entered.
        /// </summary>
        private readonly TableAdapterField _TelefoneDeContatoDoTomador = new TableAdapterField(FieldsName.TelefoneDeContatoDoTomador, FieldsDescription.TelefoneDeContatoDoTomador, 11);
        private readonly TableAdapterField _EmailDoTomador = new TableAdapterField(FieldsName.EmailDoTomador, FieldsDescription.EmailDoTomador, 80);
        /// <summary>
        /// TipoDeTributacaoDeServicos and RegimeEspecialDeTributacao are text columns with 2, so
        /// their codes travel as strings and not as integers.
        /// </summary>
        private readonly TableAdapterField _TipoDeTributacaoDeServicos = new TableAdapterField(FieldsName.TipoDeTributacaoDeServicos, FieldsDescription.TipoDeTributacaoDeServicos, 2);
        private readonly TableAdapterField _CidadeDePrestacaoDoServico = new TableAdapterField(FieldsName.CidadeDePrestacaoDoServico, FieldsDescription.CidadeDePrestacaoDoServico, 50);
        private readonly TableAdapterField _UFDePrestacaoDoServico = new TableAdapterField(FieldsName.UFDePrestacaoDoServico, FieldsDescription.UFDePrestacaoDoServico, 2);
        private readonly TableAdapterField _RegimeEspecialDeTributacao = new TableAdapterField(FieldsName.RegimeEspecialDeTributacao, FieldsDescription.RegimeEspecialDeTributacao, 2);
        /// <summary>
        /// OpcaoPeloSimples and IncentivoCultural are Int32, unlike the two text code columns
        /// above. Callers therefore compare them as numbers.
        /// </summary>
        private readonly TableAdapterField _OpcaoPeloSimples = new TableAdapterField(FieldsName.OpcaoPeloSimples, FieldsDescription.OpcaoPeloSimples, DbType.Int32);
        private readonly TableAdapterField _IncentivoCultural = new TableAdapterField(FieldsName.IncentivoCultural, FieldsDescription.IncentivoCultural, DbType.Int32);
        /// <summary>
        /// The service list item is text with 4. CNAE, just below it, gets 20.
        /// </summary>
        private readonly TableAdapterField _ItemListaServicosLC116_03 = new TableAdapterField(FieldsName.ItemListaServicosLC116_03, FieldsDescription.ItemListaServicosLC116_03, 4);
        private readonly TableAdapterField _CNAE = new TableAdapterField(FieldsName.CNAE, FieldsDescription.CNAE, 20);
        /// <summary>
        /// From Aliquota through ValorISS, every rate and amount column uses DbType.Decimal and
        /// passes no further argument.
        /// </summary>
        private readonly TableAdapterField _Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, DbType.Decimal);
        private readonly TableAdapterField _ValorServicos = new TableAdapterField(FieldsName.ValorServicos, FieldsDescription.ValorServicos, DbType.Decimal);
        private readonly TableAdapterField _ValorDeducoes = new TableAdapterField(FieldsName.ValorDeducoes, FieldsDescription.ValorDeducoes, DbType.Decimal);
        private readonly TableAdapterField _ValorDescontoCondicionado = new TableAdapterField(FieldsName.ValorDescontoCondicionado, FieldsDescription.ValorDescontoCondicionado, DbType.Decimal);
        private readonly TableAdapterField _ValorDescontoIncondicionado = new TableAdapterField(FieldsName.ValorDescontoIncondicionado, FieldsDescription.ValorDescontoIncondicionado, DbType.Decimal);
        private readonly TableAdapterField _ValorCOFINS = new TableAdapterField(FieldsName.ValorCOFINS, FieldsDescription.ValorCOFINS, DbType.Decimal);
        private readonly TableAdapterField _ValorCSLL = new TableAdapterField(FieldsName.ValorCSLL, FieldsDescription.ValorCSLL, DbType.Decimal);
        private readonly TableAdapterField _ValorINSS = new TableAdapterField(FieldsName.ValorINSS, FieldsDescription.ValorINSS, DbType.Decimal);
        private readonly TableAdapterField _ValorIRPJ = new TableAdapterField(FieldsName.ValorIRPJ, FieldsDescription.ValorIRPJ, DbType.Decimal);
        private readonly TableAdapterField _ValorPISPASEP = new TableAdapterField(FieldsName.ValorPISPASEP, FieldsDescription.ValorPISPASEP, DbType.Decimal);
        /// <summary>
        /// This field is declared like its Decimal neighbours. Only its property, further down,
        /// treats a null column differently.
        /// </summary>
        private readonly TableAdapterField _ValorOutrasRetencoesFederais = new TableAdapterField(FieldsName.ValorOutrasRetencoesFederais, FieldsDescription.ValorOutrasRetencoesFederais, DbType.Decimal);
        private readonly TableAdapterField _ValorISS = new TableAdapterField(FieldsName.ValorISS, FieldsDescription.ValorISS, DbType.Decimal);
        /// <summary>
        /// ISSRetido is an Int32 flag column, even though it sits in the middle of the decimal
        /// amounts.
        /// </summary>
        private readonly TableAdapterField _ISSRetido = new TableAdapterField(FieldsName.ISSRetido, FieldsDescription.ISSRetido, DbType.Int32);
        /// <summary>
        /// DataCompetencia is a second DateTime column, separate from DataDeEmissaoDoRPS.
        /// </summary>
        private readonly TableAdapterField _DataCompetencia = new TableAdapterField(FieldsName.DataCompetencia, FieldsDescription.DataCompetencia, DbType.DateTime);
        private readonly TableAdapterField _CodigoObra = new TableAdapterField(FieldsName.CodigoObra, FieldsDescription.CodigoObra, 15);
        private readonly TableAdapterField _AnotacaoResponsabilidadeTecnica = new TableAdapterField(FieldsName.AnotacaoResponsabilidadeTecnica, FieldsDescription.AnotacaoResponsabilidadeTecnica, 15);
        private readonly TableAdapterField _SerieRPSSubstituido = new TableAdapterField(FieldsName.SerieRPSSubstituido, FieldsDescription.SerieRPSSubstituido, 5);
        /// <summary>
        /// The substituted RPS is split the same way as the original one: text for the series and
        /// Int32 for the number.
        /// </summary>
        private readonly TableAdapterField _NumeroRPSSubstituido = new TableAdapterField(FieldsName.NumeroRPSSubstituido, FieldsDescription.NumeroRPSSubstituido, DbType.Int32);
        /// <summary>
        /// DiscriminacaoServicos gets 4000, the largest number given to any field in this class.
        /// </summary>
        private readonly TableAdapterField _DiscriminacaoServicos = new TableAdapterField(FieldsName.DiscriminacaoServicos, FieldsDescription.DiscriminacaoServicos, 4000);

        /// <summary>
        /// Holds the table name that the constructor passes to the base class. Renaming it changes
        /// the name the base receives.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Equal to the class name, so both read the same.
            /// </summary>
            public static readonly string TableName = "DESRecifeDetalhe";
        }

        /// <summary>
        /// Column names, one per field, each string spelled exactly like its member name. The
        /// instance field initializers above read these values. Because they are static readonly
        /// members of a struct, the type initializer runs before the first of those reads, so no
        /// field sees an uninitialized name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DESRecifeEscrituracaoId = "DESRecifeEscrituracaoId";
            public static readonly string TipoDoRPS = "TipoDoRPS";
            public static readonly string SerieDoRPS = "SerieDoRPS";
            public static readonly string NumeroDoRPS = "NumeroDoRPS";
            public static readonly string DataDeEmissaoDoRPS = "DataDeEmissaoDoRPS";
            public static readonly string StatusDoRPS = "StatusDoRPS";
            public static readonly string IdentificacaoCpfCnpjTomador = "IdentificacaoCpfCnpjTomador";
            public static readonly string CpfCnpjTomador = "CpfCnpjTomador";
            public static readonly string InscricaoMunicipalTomador = "InscricaoMunicipalTomador";
            public static readonly string InscricaoEstadualTomador = "InscricaoEstadualTomador";
            public static readonly string NomeRazaoSocialTomador = "NomeRazaoSocialTomador";
            public static readonly string TipoEnderecoTomador = "TipoEnderecoTomador";
            public static readonly string EnderecoTomador = "EnderecoTomador";
            public static readonly string NumeroEnderecoTomador = "NumeroEnderecoTomador";
            public static readonly string ComplementoEnderecoTomador = "ComplementoEnderecoTomador";
            public static readonly string BairroDoTomador = "BairroDoTomador";
            public static readonly string CidadeDoTomador = "CidadeDoTomador";
            public static readonly string UFDoTomador = "UFDoTomador";
            public static readonly string CEPDoTomador = "CEPDoTomador";
            public static readonly string TelefoneDeContatoDoTomador = "TelefoneDeContatoDoTomador";
            public static readonly string EmailDoTomador = "EmailDoTomador";
            public static readonly string TipoDeTributacaoDeServicos = "TipoDeTributacaoDeServicos";
            public static readonly string CidadeDePrestacaoDoServico = "CidadeDePrestacaoDoServico";
            public static readonly string UFDePrestacaoDoServico = "UFDePrestacaoDoServico";
            public static readonly string RegimeEspecialDeTributacao = "RegimeEspecialDeTributacao";
            public static readonly string OpcaoPeloSimples = "OpcaoPeloSimples";
            public static readonly string IncentivoCultural = "IncentivoCultural";
            public static readonly string ItemListaServicosLC116_03 = "ItemListaServicosLC116_03";
            public static readonly string CNAE = "CNAE";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string ValorServicos = "ValorServicos";
            public static readonly string ValorDeducoes = "ValorDeducoes";
            public static readonly string ValorDescontoCondicionado = "ValorDescontoCondicionado";
            public static readonly string ValorDescontoIncondicionado = "ValorDescontoIncondicionado";
            public static readonly string ValorCOFINS = "ValorCOFINS";
            public static readonly string ValorCSLL = "ValorCSLL";
            public static readonly string ValorINSS = "ValorINSS";
            public static readonly string ValorIRPJ = "ValorIRPJ";
            public static readonly string ValorPISPASEP = "ValorPISPASEP";
            public static readonly string ValorOutrasRetencoesFederais = "ValorOutrasRetencoesFederais";
            public static readonly string ValorISS = "ValorISS";
            public static readonly string ISSRetido = "ISSRetido";
            public static readonly string DataCompetencia = "DataCompetencia";
            public static readonly string CodigoObra = "CodigoObra";
            public static readonly string AnotacaoResponsabilidadeTecnica = "AnotacaoResponsabilidadeTecnica";
            public static readonly string SerieRPSSubstituido = "SerieRPSSubstituido";
            public static readonly string NumeroRPSSubstituido = "NumeroRPSSubstituido";
            public static readonly string DiscriminacaoServicos = "DiscriminacaoServicos";
        }

        /// <summary>
        /// Readable labels paired with each column. Only Id and DESRecifeEscrituracaoId carry
        /// accented characters; the remaining labels are written without accents.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DESRecifeEscrituracaoId = "Código Escrituração";
            public static readonly string TipoDoRPS = "Tipo do RPS";
            public static readonly string SerieDoRPS = "Serie do RPS";
            public static readonly string NumeroDoRPS = "Numero do RPS";
            public static readonly string DataDeEmissaoDoRPS = "Data de Emissao do RPS";
            public static readonly string StatusDoRPS = "Status do RPS";
            public static readonly string IdentificacaoCpfCnpjTomador = "Identificacao CPF/CNPJ do Tomador";
            public static readonly string CpfCnpjTomador = "CPF/CNPJ do Tomador";
            public static readonly string InscricaoMunicipalTomador = "Inscricao Municipal do Tomador";
            public static readonly string InscricaoEstadualTomador = "Inscricao Estadual do Tomador";
            public static readonly string NomeRazaoSocialTomador = "Nome Razao Social do Tomador";
            public static readonly string TipoEnderecoTomador = "Tipo do Endereco do Tomador";
            public static readonly string EnderecoTomador = "Endereco do Tomador";
            public static readonly string NumeroEnderecoTomador = "Numero do Endereco do Tomador";
            public static readonly string ComplementoEnderecoTomador = "Complemento do Endereco do Tomador";
            public static readonly string BairroDoTomador = "Bairro do Tomador";
            public static readonly string CidadeDoTomador = "Cidade do Tomador";
            public static readonly string UFDoTomador = "UF do Tomador";
            public static readonly string CEPDoTomador = "CEP do Tomador";
            public static readonly string TelefoneDeContatoDoTomador = "Telefone de Contato do Tomador";
            public static readonly string EmailDoTomador = "Email do Tomador";
            public static readonly string TipoDeTributacaoDeServicos = "Tipo de Tributacao de Servicos";
            public static readonly string CidadeDePrestacaoDoServico = "Cidade de Prestacao do Servico";
            public static readonly string UFDePrestacaoDoServico = "UF de Prestacao do Servico";
            public static readonly string RegimeEspecialDeTributacao = "Regime Especial de Tributacao";
            public static readonly string OpcaoPeloSimples = "Opcao pelo Simples";
            public static readonly string IncentivoCultural = "Incentivo Cultural";
            public static readonly string ItemListaServicosLC116_03 = "Item Lista de Servicos LC 116/03";
            public static readonly string CNAE = "CNAE";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string ValorServicos = "Valor dos Servicos";
            public static readonly string ValorDeducoes = "Valor das Deducoes";
            public static readonly string ValorDescontoCondicionado = "Valor do Desconto Condicionado";
            public static readonly string ValorDescontoIncondicionado = "Valor do Desconto Incondicionado";
            public static readonly string ValorCOFINS = "Valor da COFINS";
            public static readonly string ValorCSLL = "Valor da CSLL";
            public static readonly string ValorINSS = "Valor do INSS";
            public static readonly string ValorIRPJ = "Valor do IRPJ";
            public static readonly string ValorPISPASEP = "Valor do PIS/PASEP";
            public static readonly string ValorOutrasRetencoesFederais = "Valor Outras Retencoes Federais";
            public static readonly string ValorISS = "Valor do ISS";
            public static readonly string ISSRetido = "ISS Retido";
            public static readonly string DataCompetencia = "Data de Competencia";
            public static readonly string CodigoObra = "Codigo da Obra";
            public static readonly string AnotacaoResponsabilidadeTecnica = "Anotacao Respons. Tecnica";
            public static readonly string SerieRPSSubstituido = "Serie do RPS Substituido";
            public static readonly string NumeroRPSSubstituido = "Numero do RPS Substituido";
            public static readonly string DiscriminacaoServicos = "Discriminacao dos Servicos";
        }

        /// <summary>
        /// In C#, the instance field initializers above run before this base constructor call. So
        /// every TableAdapterField already exists when the base receives the table name and false.
        /// </summary>
        public DESRecifeDetalhe()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Non-nullable int properties like this one call GetInt32 with no IsNull check. An unset
        /// column therefore yields whatever GetInt32 returns for it, never a null.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// The stored value is taken exactly as given; nothing here checks that it matches an
        /// existing escrituração Id.
        /// </summary>
        public int DESRecifeEscrituracaoId
        {
            get { return _DESRecifeEscrituracaoId.GetInt32(); }
            set { _DESRecifeEscrituracaoId.Value = value; }
        }

        public int TipoDoRPS
        {
            get { return _TipoDoRPS.GetInt32(); }
            set { _TipoDoRPS.Value = value; }
        }

        /// <summary>
        /// Like every string property in this class, the getter returns GetString's result and the
        /// setter stores the value unchanged. None of them trims, pads or checks the value against
        /// the number given to its field.
        /// </summary>
        public string SerieDoRPS
        {
            get { return _SerieDoRPS.GetString(); }
            set { _SerieDoRPS.Value = value; }
        }

        public int NumeroDoRPS
        {
            get { return _NumeroDoRPS.GetInt32(); }
            set { _NumeroDoRPS.Value = value; }
        }

        /// <summary>
        /// DateTime is a value type here, so an empty column cannot be read back as null through
        /// this property.
        /// </summary>
        public DateTime DataDeEmissaoDoRPS
        {
            get { return _DataDeEmissaoDoRPS.GetDateTime(); }
            set { _DataDeEmissaoDoRPS.Value = value; }
        }

        /// <summary>
        /// The status is a plain int. This class does not restrict it to any set of values.
        /// </summary>
        public int StatusDoRPS
        {
            get { return _StatusDoRPS.GetInt32(); }
            set { _StatusDoRPS.Value = value; }
        }

        public int IdentificacaoCpfCnpjTomador
        {
            get { return _IdentificacaoCpfCnpjTomador.GetInt32(); }
            set { _IdentificacaoCpfCnpjTomador.Value = value; }
        }

        /// <summary>
        /// The setter does not pad the value to 14 characters or compare it with
        /// ConstantesDESRecife.CPF_CNPJ_VAZIO or CPF_CNPJ_EXTERIOR. Any such handling happens
        /// wherever the value is produced.
        /// </summary>
        public string CpfCnpjTomador
        {
            get { return _CpfCnpjTomador.GetString(); }
            set { _CpfCnpjTomador.Value = value; }
        }

        public string InscricaoMunicipalTomador
        {
            get { return _InscricaoMunicipalTomador.GetString(); }
            set { _InscricaoMunicipalTomador.Value = value; }
        }

        public string InscricaoEstadualTomador
        {
            get { return _InscricaoEstadualTomador.GetString(); }
            set { _InscricaoEstadualTomador.Value = value; }
        }

        public string NomeRazaoSocialTomador
        {
            get { return _NomeRazaoSocialTomador.GetString(); }
            set { _NomeRazaoSocialTomador.Value = value; }
        }

        public string TipoEnderecoTomador
        {
            get { return _TipoEnderecoTomador.GetString(); }
            set { _TipoEnderecoTomador.Value = value; }
        }

        public string EnderecoTomador
        {
            get { return _EnderecoTomador.GetString(); }
            set { _EnderecoTomador.Value = value; }
        }

        public string NumeroEnderecoTomador
        {
            get { return _NumeroEnderecoTomador.GetString(); }
            set { _NumeroEnderecoTomador.Value = value; }
        }

        public string ComplementoEnderecoTomador
        {
            get { return _ComplementoEnderecoTomador.GetString(); }
            set { _ComplementoEnderecoTomador.Value = value; }
        }

        public string BairroDoTomador
        {
            get { return _BairroDoTomador.GetString(); }
            set { _BairroDoTomador.Value = value; }
        }

        public string CidadeDoTomador
        {
            get { return _CidadeDoTomador.GetString(); }
            set { _CidadeDoTomador.Value = value; }
        }

        /// <summary>
        /// The value is stored as given: it is neither upper-cased nor checked against the 2
        /// declared for the column.
        /// </summary>
        public string UFDoTomador
        {
            get { return _UFDoTomador.GetString(); }
            set { _UFDoTomador.Value = value; }
        }

        public string CEPDoTomador
        {
            get { return _CEPDoTomador.GetString(); }
            set { _CEPDoTomador.Value = value; }
        }

        public string TelefoneDeContatoDoTomador
        {
            get { return _TelefoneDeContatoDoTomador.GetString(); }
            set { _TelefoneDeContatoDoTomador.Value = value; }
        }

        public string EmailDoTomador
        {
            get { return _EmailDoTomador.GetString(); }
            set { _EmailDoTomador.Value = value; }
        }

        /// <summary>
        /// The value is held as a string, matching the text field declared for it.
        /// </summary>
        public string TipoDeTributacaoDeServicos
        {
            get { return _TipoDeTributacaoDeServicos.GetString(); }
            set { _TipoDeTributacaoDeServicos.Value = value; }
        }

        public string CidadeDePrestacaoDoServico
        {
            get { return _CidadeDePrestacaoDoServico.GetString(); }
            set { _CidadeDePrestacaoDoServico.Value = value; }
        }

        public string UFDePrestacaoDoServico
        {
            get { return _UFDePrestacaoDoServico.GetString(); }
            set { _UFDePrestacaoDoServico.Value = value; }
        }

        public string RegimeEspecialDeTributacao
        {
            get { return _RegimeEspecialDeTributacao.GetString(); }
            set { _RegimeEspecialDeTributacao.Value = value; }
        }

        /// <summary>
        /// The value is held as an int, so ConstantesDESRecife regime codes, which are short, widen
        /// to int when compared against it.
        /// </summary>
        public int OpcaoPeloSimples
        {
            get { return _OpcaoPeloSimples.GetInt32(); }
            set { _OpcaoPeloSimples.Value = value; }
        }

        public int IncentivoCultural
        {
            get { return _IncentivoCultural.GetInt32(); }
            set { _IncentivoCultural.Value = value; }
        }

        public string ItemListaServicosLC116_03
        {
            get { return _ItemListaServicosLC116_03.GetString(); }
            set { _ItemListaServicosLC116_03.Value = value; }
        }

        public string CNAE
        {
            get { return _CNAE.GetString(); }
            set { _CNAE.Value = value; }
        }

        /// <summary>
        /// The getter and setter pass the decimal through unchanged; this class does no rounding or
        /// scaling.
        /// </summary>
        public decimal Aliquota
        {
            get { return _Aliquota.GetDecimal(); }
            set { _Aliquota.Value = value; }
        }

        /// <summary>
        /// ValorServicos and the deduction and discount amounts below are stored side by side. No
        /// property in this class computes a base or a tax from them.
        /// </summary>
        public decimal ValorServicos
        {
            get { return _ValorServicos.GetDecimal(); }
            set { _ValorServicos.Value = value; }
        }

        public decimal ValorDeducoes
        {
            get { return _ValorDeducoes.GetDecimal(); }
            set { _ValorDeducoes.Value = value; }
        }

        public decimal ValorDescontoCondicionado
        {
            get { return _ValorDescontoCondicionado.GetDecimal(); }
            set { _ValorDescontoCondicionado.Value = value; }
        }

        public decimal ValorDescontoIncondicionado
        {
            get { return _ValorDescontoIncondicionado.GetDecimal(); }
            set { _ValorDescontoIncondicionado.Value = value; }
        }

        public decimal ValorCOFINS
        {
            get { return _ValorCOFINS.GetDecimal(); }
            set { _ValorCOFINS.Value = value; }
        }

        public decimal ValorCSLL
        {
            get { return _ValorCSLL.GetDecimal(); }
            set { _ValorCSLL.Value = value; }
        }

        public decimal ValorINSS
        {
            get { return _ValorINSS.GetDecimal(); }
            set { _ValorINSS.Value = value; }
        }

        public decimal ValorIRPJ
        {
            get { return _ValorIRPJ.GetDecimal(); }
            set { _ValorIRPJ.Value = value; }
        }

        public decimal ValorPISPASEP
        {
            get { return _ValorPISPASEP.GetDecimal(); }
            set { _ValorPISPASEP.Value = value; }
        }

        /// <summary>
        /// One of the two nullable properties. The getter checks IsNull first and returns null in
        /// that case, and only otherwise calls GetDecimal. The setter hands a null decimal?
        /// straight to Value. For example, a row whose column is empty reads back as null here,
        /// while ValorISS on the same row goes through GetDecimal regardless.
        /// </summary>
        public decimal? ValorOutrasRetencoesFederais
        {
            get { return _ValorOutrasRetencoesFederais.IsNull ? (decimal?)null : _ValorOutrasRetencoesFederais.GetDecimal(); }
            set { _ValorOutrasRetencoesFederais.Value = value; }
        }

        /// <summary>
        /// ValorISS is not nullable, unlike the federal retention amount above, so it goes through
        /// GetDecimal even when the column is empty.
        /// </summary>
        public decimal ValorISS
        {
            get { return _ValorISS.GetDecimal(); }
            set { _ValorISS.Value = value; }
        }

        /// <summary>
        /// Stored as an int and not as a bool, so callers set and test it by number.
        /// </summary>
        public int ISSRetido
        {
            get { return _ISSRetido.GetInt32(); }
            set { _ISSRetido.Value = value; }
        }

        /// <summary>
        /// Non-nullable like DataDeEmissaoDoRPS; the two dates are independent, and nothing here
        /// relates one to the other.
        /// </summary>
        public DateTime DataCompetencia
        {
            get { return _DataCompetencia.GetDateTime(); }
            set { _DataCompetencia.Value = value; }
        }

        public string CodigoObra
        {
            get { return _CodigoObra.GetString(); }
            set { _CodigoObra.Value = value; }
        }

        public string AnotacaoResponsabilidadeTecnica
        {
            get { return _AnotacaoResponsabilidadeTecnica.GetString(); }
            set { _AnotacaoResponsabilidadeTecnica.Value = value; }
        }

        /// <summary>
        /// A plain string. Unlike NumeroRPSSubstituido below, it has no IsNull check; what it
        /// returns for an empty column is whatever GetString gives.
        /// </summary>
        public string SerieRPSSubstituido
        {
            get { return _SerieRPSSubstituido.GetString(); }
            set { _SerieRPSSubstituido.Value = value; }
        }

        /// <summary>
        /// Follows the same null pattern as ValorOutrasRetencoesFederais: IsNull is tested before
        /// GetInt32, and a null set goes straight to Value. NumeroDoRPS never returns null, so code
        /// that compares the original and substituted numbers must handle the null case here.
        /// </summary>
        public int? NumeroRPSSubstituido
        {
            get { return _NumeroRPSSubstituido.IsNull ? (int?)null : _NumeroRPSSubstituido.GetInt32(); }
            set { _NumeroRPSSubstituido.Value = value; }
        }

        /// <summary>
        /// The last column mapped. Its text is passed through whole, with no cut to the 4000
        /// declared for the field.
        /// </summary>
        public string DiscriminacaoServicos
        {
            get { return _DiscriminacaoServicos.GetString(); }
            set { _DiscriminacaoServicos.Value = value; }
        }
    }
}
