#region Usings
using System.Collections.Generic;
using GaldeZa.DI.Entidades;

#endregion

namespace GaldeZa.DI.Sped.Models
{
    /// <summary>
    /// Per-establishment settings used when building the Sped files. No setter checks its input, so
    /// strings and lists stay null unless the loader fills them.
    /// </summary>
    public class Estabelecimento
	{
		public int Codigo { get; set; }
		public string Nome { get; set; }
		public string Fantasia { get; set; }
		public string Cnpj { get; set; }
		/// <summary>
		/// Read-only alias of Cnpj. Assigning Cnpj changes both, and CNPJ itself cannot be
		/// assigned.
		/// </summary>
		public string CNPJ => Cnpj;
		public string UF { get; set; }
		public string IE { get; set; }
		public int CodigoMunicipio { get; set; }
		public string IM { get; set; }
		public string Suframa { get; set; }
		public bool OrigemDocumento { get; set; }
		public bool EscrituracaoMatriz { get; set; }
		public bool EscrituracaoMatrizContribuicoes { get; set; }
		/// <summary>
		/// This is separate from MatrizConsolidadoraContrib at the end of the class. An int, so it
		/// reads 0 when never set.
		/// </summary>
		public int MatrizConsolidadora { get; set; }
		public string CNAEId { get; set; }
		public string Nire { get; set; }
		public string Cpf { get; set; }
		public string Cep { get; set; }
		public string Endereco { get; set; }
		public string Numero { get; set; }
		public string Complemento { get; set; }
		public string Bairro { get; set; }
		public string Fone { get; set; }
		public string FoneDDD { get; set; }
		public string Fax { get; set; }
		public string FaxDDD { get; set; }
		public string Email { get; set; }

		/// <summary>
		///  Regime Fiscal [1]
		/// </summary>
		public int DimensaoFiscalId { get; set; }

		/// <summary>
		///  Calcula Credito Entradas Estímulo
		/// </summary>
		public bool CalcularCreditoEntradasEstimulo { get; set; }

		/// <summary>
		///  É Bonificado (Faz Ajuste Automatico 1700)
		/// </summary>
		public bool CalcularCreditoEstimuloFatorReducao { get; set; }

		/// <summary>
		///  Fator Redução
		/// </summary>
		public decimal CreditoEstimuloAliquotaFatorReducao { get; set; }

		/// <summary>
		/// Indicador de Tipo de Atividade
		/// </summary>
		public AtividadeEnum IndicadorAtividade { get; set; }

		/// <summary>
		/// 1 Micro/Pequena Empresa
		/// 2 Normal
		/// </summary>
		public int ClassificacaoIndustria { get; set; }

		/// <summary>
		/// Cliente/Fornecedor Optantes do Convenio 115.03 (Aplicativos de
		/// Terceiros)
		/// </summary>
		public bool OptanteConvenio11503Icms { get; set; }

		/// <summary>
		/// Contribuinte de IPI
		/// </summary>
		public bool ContribuinteIPI { get; set; }

		/// <summary>
		/// Não gerar C100 para Notas Canceladas Contribuições
		/// </summary>
		public bool NaoDestacarNotasCanceladasC100Contribuicoes { get; set; }

		/// <summary>
		/// Not initialised here. Callers must handle null before iterating.
		/// </summary>
		public List<EntidadeSubstitutoTributario> EntidadeSubstitutoTributarios { get; set; }

		/// <summary>
		/// Not initialised here either. It may be null, which is not the same as an empty list.
		/// </summary>
		public List<EntidadeInscricaoSimplificada> InscricaoSimplificada { get; set; }

        /// <summary>
        /// Determina se deve ser usado a Classificação de Naturezas por CST.
        /// </summary>
        public bool ConsiderarNaturezaPorCst { get; set; }

		/// <summary>
		/// Usar Documento Referenciado de acordo com o campo definido em SpedFiscalContingencia
		/// </summary>
		public bool ConsiderarreferenciadosDocRef { get; set; }

        /// <summary>
        /// Determina se deve ser considerado como destaque de ICMS as empresas
        /// não contribuintes do ICMS como se fossem contribuintes do ICMS.
        /// </summary>
        public bool EmpresaNaoContribuinteICMS { get; set; }

		/// <summary>
		/// ID do Place Id nos Documentos do SAP
		/// </summary>
		public int BusinessPlaceId { get; set; }

		/// <summary>
		/// Gerar 0221 no bloco 0 para os itens comercializados que compoem
		/// a estrurura do produto comercializado.
		/// </summary>
		public bool Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto { get; set; }

		/// <summary>
		/// Considerar Aliquota de PIS/COFINS como Valor para todos os modelos de documentos e camponos especificados
		/// </summary>
		public bool ConsiderarAliqPisCofinsEmValor { get; set; }

		/// <summary>
		/// Nome do campo personalizado que sera atribuido o valor da Aliquota de PIS/COFINS nos documentos para geração do sped
		/// </summary>
		public string CampoAliqValorPISCOFINS { get; set; }

		/// <summary>
		/// Considerar Base de Cálculo de PIS/COFINS como Valor para todos os modelos de documentos e camponos especificados
		/// </summary>
		public bool ConsiderarBaseCalculoPisCofinsEmValor { get; set; }

		/// <summary>
		/// Nome do campo personalizado que sera atribuido o valor da Base de Cálculo de PIS/COFINS nos documentos para geração do sped
		/// </summary>
		public string CampoBaseCalculoValorPISCOFINS { get; set; }

		/// <summary>
		/// Não informar no C197 o valor de difal originado do bloco L
		/// </summary>
		public bool NaoAlimentarBaseAliqValorC197DifCompra { get; set; }

		/// <summary>
		/// Levar Base DIFAL conforme cálculo para Ajuste de Débito SP
		/// </summary>
		public bool LevarBaseDIFALConformeCalculoParaAjusteDebitoSP { get; set; }

		/// <summary>
		/// Indica se deve ser deduzido o C170 do valor do icms isento.
		/// </summary>
		public bool ValorIcmsIsentoDeduzidoC170 { get; set; }

		/// <summary>
		/// Indica se não deve ser informado o valor do icms isento no C170.
		/// </summary>
		public bool NaoInformarIcmsIsentoC170 { get; set; }

		/// <summary>
		/// Matriz para geracao de arquivo Consolidador Contribuicoes
		/// </summary>
		public int MatrizConsolidadoraContrib { get; set; }
	}
}
