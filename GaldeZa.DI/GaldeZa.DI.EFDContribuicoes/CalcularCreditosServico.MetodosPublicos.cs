using taxone.ecdRegistrosUI.Telas.CalcularCreditosPisCofins.Configuracao;
using TaxPlusDocsEletronicos.Dominio.PisCofins.NaturezaTipoCredito.Entidades;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Repositorios.NaturezaTipoCredito;
using TaxPlus.Infra.Banco;
using System.Windows.Forms;
using TaxPlusDocsEletronicos.ScriptExecution.UI;
using TaxPlusDocsEletronicos.Apuracao.CalcularCreditos.Qualificadores.Entidades;
using TaxPlusDocsEletronicos.Polonia;
using GaldeZa.DI;
using TaxPlusDocsEletronicos.Dominio.PisCofins;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Repositorios;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Apuracao.Entidades;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Repositorios.NotaFiscaisEntrada;
using TaxPlusDocsEletronicos.Dominio.PisCofins.CalculoValoresItensNotasEntradas;
using TaxPlusDocsEletronicos.NaturezaTipoCredito;
using ReceitaNet.Dominio.Comum.Entidades;
using TaxPlusDocsEletronicos.Dominio.PisCofins.ObterValoresNaoCumulativo;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Settings;
using GaldeZa.DI.PisCofins.OperacoesComReceitas.CalcularCreditos.CalcularCreditosM505;
using TaxPlusDocsEletronicos.Dominio.PisCofins.CalculoValoresItensAguaEnergiaVendaCreditoPresumido;
using TaxPlus.Infra.Lib;
using System.Linq.Expressions;
using TaxPlus.Infra.Lib.Seletor;
using System.Collections.Concurrent;
using TaxPlus.Infra.Lib.DBFactory;
using TaxPlusDocsEletronicos.EfdPisCofinsDomain;
using LinqToDB;
using FileHelpers.RunTime;
using TaxPlusDocsEletronicos.Dominio.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.PisCofins.Settings.Repository;

namespace GaldeZa.DI.EFDContribuicoes {
    public partial class CalcularCreditosServico {
        #region Métodos Públicos

        
        #endregion
    }
}
